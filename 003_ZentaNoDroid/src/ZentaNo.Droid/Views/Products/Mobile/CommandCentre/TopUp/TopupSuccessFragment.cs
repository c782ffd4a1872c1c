/*
 * Fragment shown after a successful top-up, bound to TopupSuccessViewModel. It supplies only its
 * layout.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp;

namespace ZentaNo.Droid.Views.Products.Mobile.CommandCentre.TopUp
{
    /// <summary>
    /// Placed in maincontent of the GenericContainerViewModel host and added to the back stack, so
    /// Back leaves the success page.
    /// </summary>
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.maincontent, true)]
    [Register("zentano.droid.views.TopupSuccessFragment")]
    public class TopupSuccessFragment : BaseFragment<TopupSuccessViewModel>
    {
        /// <summary>
        /// Layout id for the success page, read by BaseFragment.
        /// </summary>
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.topupsuccess;
            }
        }
    }
}
