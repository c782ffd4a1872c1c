using System;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "Enable" of a tab of a TTabLayout (the tab's view): a disabled tab and its content cannot be tapped.
    /// </summary>
    public class TTabLayoutEnableTargetBinding : MvxConvertingTargetBinding
    {
        public TTabLayoutEnableTargetBinding(LinearLayout tabLayoutTab) : base(tabLayoutTab)
        {
        }

        public override Type TargetType => typeof(bool);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            var tab = (LinearLayout)target;
            var enabled = (bool)value;

            tab.Enabled = enabled;
            tab.Clickable = enabled;
            for (int i = 0; i < tab.ChildCount; i++)
            {
                tab.GetChildAt(i).Enabled = enabled;
            }
        }
    }
}
