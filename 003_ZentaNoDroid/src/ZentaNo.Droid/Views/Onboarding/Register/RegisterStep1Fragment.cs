/*
 * Fragment for the first registration step, placed in the generic container's frame without being
 * added to the back stack.
 */
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, false)]
    [Android.Runtime.Register("zentano.droid.views.RegisterStep1Fragment")]
    public class RegisterStep1Fragment : BaseFragment<RegisterStep1ViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_register_step1; } }
    }
}
