/*
 * Tablet fragment for the second forgotten-password step, added to the back stack in the generic
 * container so that a back press can pop it and return to the previous step.
 */
using ZentaNo.ViewModels;
using MvvmCross.Droid.Shared.Attributes;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, true)]
    [Android.Runtime.Register("zentano.droid.views.ForgottenPasswordStep2FragmentTablet")]
    public class ForgottenPasswordStep2FragmentTablet : BaseFragment<ForgotPasswordStep2ViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_forgotten_password_step2_tablet; } }
    }
}
