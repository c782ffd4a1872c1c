// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Target): "Visible" of a view: shown for a true value (true,
// non-zero, non-empty, any object; ViewStates.Visible or MvxVisibility.Visible), gone otherwise.
using System;
using Android.Views;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platform.UI;

namespace MvvmCross.Binding.Droid.Target
{
    public class MvxViewVisibleBinding : MvxConvertingTargetBinding
    {
        public MvxViewVisibleBinding(View view) : base(view)
        {
        }

        public override Type TargetType => typeof(bool);

        protected override object MakeSafeValue(object value)
        {
            if (value is ViewStates)
            {
                return (ViewStates)value == ViewStates.Visible;
            }

            if (value is MvxVisibility)
            {
                return (MvxVisibility)value == MvxVisibility.Visible;
            }

            return MvxTargetValues.IsTrue(value);
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((View)target).Visibility = (bool)value ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
