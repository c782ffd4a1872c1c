/*
 * Fragment for TransferAirtimeOTPViewModel, bound through an alias to the fully qualified
 * view-model name. It is placed in genericContainer of the GenericContainerViewModel screen, added
 * to the back stack, and supplies only its layout.
 */
using Android.Content;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using TransferAirtimeOTPViewModel = ZentaNo.ViewModels.TransferAirtimeOTPViewModel;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
    public class TransferAirtimeOTPFragment : BaseFragment<TransferAirtimeOTPViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_transfer_airtime_otp;
            }
        }
    }
}
