// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Target): "Checked" of a check box, switch or radio button,
// two-way by default (CheckedChange goes back to the source).
using System;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Droid.Target
{
    public class MvxCompoundButtonCheckedTargetBinding : MvxConvertingTargetBinding
    {
        private bool _subscribed;

        public MvxCompoundButtonCheckedTargetBinding(CompoundButton view) : base(view)
        {
        }

        protected CompoundButton View => Target as CompoundButton;

        public override Type TargetType => typeof(bool);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override bool ShouldSkipSetValueForViewSpecificReasons(object target, object value)
        {
            return ((CompoundButton)target).Checked == (bool)value;
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((CompoundButton)target).Checked = (bool)value;
        }

        public override void SubscribeToEvents()
        {
            var view = View;
            if (view == null || _subscribed)
            {
                return;
            }

            view.CheckedChange += OnCheckedChange;
            _subscribed = true;
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            FireValueChanged(e.IsChecked);
        }

        protected override void Dispose(bool isDisposing)
        {
            var view = View;
            if (view != null && _subscribed)
            {
                view.CheckedChange -= OnCheckedChange;
                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
