// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Core): base of objects that hand work to the UI thread, through
// the IMvxMainThreadDispatcher in the IoC container (inline when none is registered).
using System;

namespace MvvmCross.Platform.Core
{
    public abstract class MvxMainThreadDispatchingObject
    {
        private static readonly IMvxMainThreadDispatcher _inlineDispatcher = new MvxMainThreadDispatcher();

        protected IMvxMainThreadDispatcher Dispatcher
        {
            get
            {
                IMvxMainThreadDispatcher dispatcher;
                return Mvx.TryResolve(out dispatcher) && dispatcher != null ? dispatcher : _inlineDispatcher;
            }
        }

        protected void InvokeOnMainThread(Action action, bool maskExceptions = true)
        {
            Dispatcher.RequestMainThreadAction(action, maskExceptions);
        }
    }
}
