using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "SelectedIndex" of a TTabLayout, both ways: the source's index selects that tab, and the tab the user selects
    /// goes back as its index.
    /// The layout's first tab is a blank one that stands for no choice (index -1): index 0 is the tab at position 1.
    /// </summary>
    public class TTabLayoutSelectTargetBinding : MvxConvertingTargetBinding
    {
        private bool _subscribed;

        public TTabLayoutSelectTargetBinding(TTabLayout tabLayout) : base(tabLayout)
        {
        }

        protected TTabLayout TabLayout => Target as TTabLayout;

        public override Type TargetType => typeof(int);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value)
        {
            var tabLayout = (TTabLayout)target;
            var position = (int)value + 1;

            if (position != tabLayout.SelectedTabPosition)
            {
                tabLayout.GetTabAt(position)?.Select();
            }
        }

        public override void SubscribeToEvents()
        {
            if (TabLayout == null || _subscribed)
            {
                return;
            }

            TabLayout.TabSelected += TabLayout_TabSelected;
            _subscribed = true;
        }

        private void TabLayout_TabSelected(object sender, TTabLayout.TabSelectedEventArgs e)
        {
            FireValueChanged(e.Tab.Position - 1);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && TabLayout != null && _subscribed)
            {
                TabLayout.TabSelected -= TabLayout_TabSelected;
                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
