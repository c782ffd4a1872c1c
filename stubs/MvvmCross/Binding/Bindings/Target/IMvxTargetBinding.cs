// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target): the target end of a binding: sets a value on a
// view (or any object) and, for two-way bindings, reports the view's changes through ValueChanged.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }

        MvxBindingMode DefaultMode { get; }

        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        void SetValue(object value);

        void SubscribeToEvents();
    }
}
