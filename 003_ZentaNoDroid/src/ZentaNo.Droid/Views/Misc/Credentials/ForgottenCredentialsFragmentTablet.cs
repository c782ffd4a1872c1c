/*
 * Tablet fragment for the forgotten-credentials start screen, shown in the
 * fl_forgotten_credentials frame of the GenericContainerViewModel host and kept off the back
 * stack.
 */
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, false)]
    [Android.Runtime.Register("zentano.droid.views.ForgottenCredentialsFragmentTablet")]
    public class ForgottenCredentialsFragmentTablet : BaseFragment<ForgottenCredentialsViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_forgotten_credentials_tablet; } }
    }
}
