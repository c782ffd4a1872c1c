// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Target): "Text" of a TextView. An EditText is two-way by default:
// what the user types (AfterTextChanged) goes back to the source; a value equal to the text shown is not set again.
using System;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Droid.Target
{
    public class MvxTextViewTextTargetBinding : MvxConvertingTargetBinding
    {
        private bool _subscribed;

        public MvxTextViewTextTargetBinding(TextView target) : base(target)
        {
        }

        protected TextView TextView => Target as TextView;

        public override Type TargetType => typeof(string);

        public override MvxBindingMode DefaultMode => TextView is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay;

        protected override bool ShouldSkipSetValueForViewSpecificReasons(object target, object value)
        {
            return ((TextView)target).Text == (string)(value ?? string.Empty);
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((TextView)target).Text = (string)value;
        }

        public override void SubscribeToEvents()
        {
            var view = TextView;
            if (view == null || _subscribed)
            {
                return;
            }

            view.AfterTextChanged += OnAfterTextChanged;
            _subscribed = true;
        }

        private void OnAfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            FireValueChanged(TextView?.Text);
        }

        protected override void Dispose(bool isDisposing)
        {
            var view = TextView;
            if (view != null && _subscribed)
            {
                view.AfterTextChanged -= OnAfterTextChanged;
                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
