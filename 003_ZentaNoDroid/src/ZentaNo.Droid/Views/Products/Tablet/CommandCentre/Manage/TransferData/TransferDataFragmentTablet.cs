/*
 * Two tablet fragments for the data transfer flow: the main page and its first step. Each binds
 * its own view model, and both swap into the command centre's innercontent area. Neither holds any
 * logic beyond naming its layout.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData;

namespace ZentaNo.Droid.Views.Products.Tablet.CommandCentre.Manage.TransferData
{
    /// <summary>
    /// Not added to the back stack, so it replaces the inner section without adding to Back
    /// history.
    /// </summary>
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.innercontent, false)]
    [Register("zentano.droid.views.TransferDataFragmentTablet")]
    public class TransferDataFragmentTablet : BaseFragment<TransferDataViewModel>
    {
        // Manage Transfer Data Tablet Layout
        protected override int FragmentId
        {
            get { return Resource.Layout.transferDataMain; }
        }
    }

    /// <summary>
    /// First step of the transfer, placed in the same innercontent area and also kept off the back
    /// stack.
    /// </summary>
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.innercontent, false)]
    [Register("zentano.droid.views.TransferDataFragment_step1Tablet")]
    public class TransferDataFragment_step1Tablet : BaseFragment<TransferDataViewModelStep1>
    {
        // Manage Transfer Data Step 1 Tablet Layout
        protected override int FragmentId
        {
            get { return Resource.Layout.transferDataStep1Tablet; }
        }
    }
}
