// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Target): "Visibility" of a view, from ViewStates (as the
// visibility converters give on Android), MvxVisibility, or a plain value (true: visible, false/null/0/"": gone).
using System;
using Android.Views;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Platform.UI;
using MvvmCross.Plugins.Visibility.Droid;

namespace MvvmCross.Binding.Droid.Target
{
    public class MvxViewVisibilityTargetBinding : MvxConvertingTargetBinding
    {
        public MvxViewVisibilityTargetBinding(View view) : base(view)
        {
        }

        public override Type TargetType => typeof(ViewStates);

        protected override object MakeSafeValue(object value)
        {
            if (value is ViewStates)
            {
                return value;
            }

            if (value is MvxVisibility)
            {
                return MvxDroidVisibility.ToViewStates((MvxVisibility)value);
            }

            return MvxTargetValues.IsTrue(value) ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((View)target).Visibility = (ViewStates)value;
        }
    }
}
