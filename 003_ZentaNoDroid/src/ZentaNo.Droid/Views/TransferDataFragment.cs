/*
 * Fragment for TransferDataViewModel, placed in genericContainer of the GenericContainerViewModel
 * screen. The false flag keeps it off the back stack, and it only supplies its layout.
 */
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    public class TransferDataFragment : BaseFragment<TransferDataViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_data_transfer;
            }
        }
    }
}
