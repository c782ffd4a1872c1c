/*
 * Fragment for TransferAirtimeFailureViewModel, placed in genericContainer of the
 * GenericContainerViewModel screen and added to the back stack. It only supplies its layout.
 */
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
    public class TransferAirtimeFailureFragment : BaseFragment<TransferAirtimeFailureViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_transfer_airtime_failure;
            }
        }
    }
}
