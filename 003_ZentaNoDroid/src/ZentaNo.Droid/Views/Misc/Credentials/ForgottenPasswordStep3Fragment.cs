/*
 * Fragment for the third forgotten-password step, shown in the generic container's
 * fl_forgotten_credentials frame and added to the back stack; it only supplies its layout.
 */
using ZentaNo.ViewModels;
using MvvmCross.Droid.Shared.Attributes;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, true)]
    [Android.Runtime.Register("zentano.droid.views.ForgottenPasswordStep3Fragment")]
    public class ForgottenPasswordStep3Fragment : BaseFragment<ForgotPasswordStep3ViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_forgotten_password_step3; } }
    }
}
