/*
 * Tablet fragment for the first forgotten-password step, placed in the generic container's
 * fl_forgotten_credentials frame without being added to the back stack.
 */
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, false)]
    [Android.Runtime.Register("zentano.droid.views.ForgottenPasswordStep1FragmentTablet")]
    public class ForgottenPasswordStep1FragmentTablet : BaseFragment<ForgotPasswordViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_forgotten_password_step1_tablet; } }
    }
}
