/*
 * Shows OutOfBundleSuccessViewModel as a fragment with the out-of-bundle success layout, placed by
 * MvvmCross into the genericContainer view of the GenericContainerViewModel screen; the false
 * argument keeps it off the back stack.
 */
using Android.Runtime;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.OutOfBundleBehaviour;

namespace ZentaNo.Droid.Views.Products.Mobile.CommandCentre.Manage
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    [Register("zentano.droid.views.OutOfBundleSuccessFragment")]
    public class OutOfBundleSuccessFragment : BaseFragment<OutOfBundleSuccessViewModel>
    {
        protected override int FragmentId
        {
            get { return Resource.Layout.products_fragment_manage_out_of_bundle_success; }
        }
    }
}
