/*
 * Tablet fragment for device details inside the command centre. It names its layout, then binds
 * the FriendlyName label one way to the view model's FriendlyName in the BindProperties override.
 */
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;
using Android.Runtime;
using Android.Support.V4.App;
using MvvmCross.Droid.Shared.Attributes;
using Android.Support.V7.Widget;
using ZentaNo.Services;
using Android.Text;
using Android.Text.Method;
using MvvmCross.Binding.BindingContext;
using Android.Widget;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.content_frame, false)]
    [Register("zentano.droid.views.DeviceDetailsFragmentTablet")]
    public class DeviceDetailsFragmentTablet : BaseFragment<DeviceDetailsViewModel>
    {
        protected override int FragmentId => Resource.Layout.DeviceDetailsView;

        /// <summary>
        /// Passed by reference to FindElementFragment, so the helper can store the located TextView
        /// here.
        /// </summary>
        TextView _friendlyName;
        public TextView FriendlyName => FindElementFragment<TextView>(ref _friendlyName, Resource.Id.FriendlyName);

        protected override void BindProperties()
        {
            var viewBindings = this.CreateBindingSet<DeviceDetailsFragmentTablet, DeviceDetailsViewModel>();
            // One-way binding: the label shows the view model's FriendlyName and sends nothing
            // back.
            viewBindings.Bind(FriendlyName).To(vm => vm.FriendlyName).OneWay();
            // Until Apply runs, none of the bindings in the set are active.
            viewBindings.Apply();
        }
    }
}
