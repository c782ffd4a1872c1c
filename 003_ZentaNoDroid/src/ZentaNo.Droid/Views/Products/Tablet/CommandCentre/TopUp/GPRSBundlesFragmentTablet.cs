/*
 * Tablet version of the GPRS bundles screen. It runs as a fragment bound to GPRSBundlesViewModels
 * and shows the tablet-specific data bundles layout.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp;

namespace ZentaNo.Droid.Views.Products.Tablet.CommandCentre.TopUp
{
    /// <summary>
    /// The fragment is shown inside the view of CommandCentreViewModel, in the innercontent
    /// container. False means it is not added to the back stack.
    /// </summary>
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.innercontent, false)]
    [Register("zentano.droid.views.GPRSBundlesFragmentTablet")]
    public class GPRSBundlesFragmentTablet : BaseFragment<GPRSBundlesViewModels>
    {
        protected override int FragmentId
        {
            get { return Resource.Layout.products_fragment_topup_data_bundles__tablet; }
        }
    }
}
