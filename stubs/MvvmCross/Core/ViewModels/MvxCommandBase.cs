// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): CanExecuteChanged, raised on the main thread.
using System;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxCommandBase : MvxMainThreadDispatchingObject
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            InvokeOnMainThread(() => CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }
    }
}
