/*
 * Shows OutOfBundleViewModel as a fragment with the outOfBundle layout, placed by MvvmCross into
 * the genericContainer view of the GenericContainerViewModel screen and kept off the back stack.
 */
using Android.Runtime;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage;

namespace ZentaNo.Droid.Views.Products.Mobile.CommandCentre.Manage
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    [Register("zentano.droid.views.OutOfBundleFragment")]
    public class OutOfBundleFragment : BaseFragment<OutOfBundleViewModel>
    {
        protected override int FragmentId
        {
            get { return Resource.Layout.outOfBundle; }
        }
    }
}
