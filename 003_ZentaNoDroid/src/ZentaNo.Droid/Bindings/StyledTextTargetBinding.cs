using System;
using Android.Widget;
using Java.Lang;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "StyledText" of a TextView: text with its styling spans (colours, bold, underline), as the style text converters
    /// make it; plain text is shown as it is.
    /// </summary>
    public class StyledTextTargetBinding : MvxTargetBinding
    {
        public StyledTextTargetBinding(TextView view) : base(view)
        {
        }

        protected TextView TextView => Target as TextView;

        public override Type TargetType => typeof(ICharSequence);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            var textView = TextView;
            if (textView == null)
            {
                return;
            }

            var styledText = value as ICharSequence;
            if (styledText != null)
            {
                textView.SetText(styledText, TextView.BufferType.Spannable);
            }
            else
            {
                textView.Text = value?.ToString();
            }
        }
    }
}
