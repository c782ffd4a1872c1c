// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target): the new value a target binding reports.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
