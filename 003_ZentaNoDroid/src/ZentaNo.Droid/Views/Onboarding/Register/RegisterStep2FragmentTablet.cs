/*
 * Tablet fragment for the second registration step, shown in the generic container's
 * fl_forgotten_credentials frame and added to the back stack.
 */
using ZentaNo.ViewModels;
using MvvmCross.Droid.Shared.Attributes;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, true)]
    [Android.Runtime.Register("zentano.droid.views.RegisterStep2FragmentTablet")]
    public class RegisterStep2FragmentTablet : BaseFragment<RegisterStep2ViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_register_step2_tablet; } }
    }
}
