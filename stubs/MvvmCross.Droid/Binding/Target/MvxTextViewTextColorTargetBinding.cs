// Stand-in for MvvmCross 4.x (MvvmCross.Plugins.Color.Droid's binding, here with the Droid bindings): "TextColor" of a
// text view, from an Android Color or an ARGB int.
using System;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Droid.Target
{
    public class MvxTextViewTextColorTargetBinding : MvxConvertingTargetBinding
    {
        public MvxTextViewTextColorTargetBinding(TextView view) : base(view)
        {
        }

        public override Type TargetType => typeof(Color);

        protected override object MakeSafeValue(object value)
        {
            if (value is int)
            {
                return new Color((int)value);
            }

            return value is Color ? value : MvxBindingConstant.UnsetValue;
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((TextView)target).SetTextColor((Color)value);
        }
    }
}
