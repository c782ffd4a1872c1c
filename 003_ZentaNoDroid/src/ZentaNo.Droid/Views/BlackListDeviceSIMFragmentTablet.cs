/*
 * A tablet fragment placed in the command centre's content frame. It inflates its own layout and
 * shows the view model's FriendlyName in one text view.
 */
using Android.OS;
using Android.Runtime;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Adapters;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using Android.Widget;

using static Android.Widget.AdapterView;
using MvvmCross.Droid.Support.V7.RecyclerView;
using Android.Support.Percent;
using Android.Views;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.content_frame, false)]
    [Register("zentano.droid.views." + nameof(BlackListDeviceSIMFragmentTablet))]
    public class BlackListDeviceSIMFragmentTablet : BaseFragment<BlacklistDeviceSIMViewModel>
    {
        private TextView _friendlyName;
        public TextView FriendlyName
        {
            get
            {
                // The field is passed by reference, so the lookup helper can store the found view
                // in it.
                return this.FindElementFragment(ref _friendlyName, Resource.Id.friendlyNameTextView);
            }
        }


        protected override int FragmentId => Resource.Layout.fragment_blacklist_device_sim;

        protected override void BindProperties()
        {
            var bindingSet = this.CreateBindingSet<BlackListDeviceSIMFragmentTablet, BlacklistDeviceSIMViewModel>();
            // OneWay means changes in the view model update the text, but nothing flows back from
            // the view. The bindings in the set take effect only when Apply runs.
            bindingSet.Bind(FriendlyName).To(vm => vm.FriendlyName).OneWay();
            bindingSet.Apply();
        }
    }
}
