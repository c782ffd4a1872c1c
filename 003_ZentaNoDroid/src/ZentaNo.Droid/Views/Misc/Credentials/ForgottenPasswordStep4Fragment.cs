/*
 * Final forgotten-password step. Once its view exists it registers as the host activity's
 * back-press listener, so back runs the view model's login command instead of popping the back
 * stack.
 */
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

using Android.OS;
using Android.Views;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, true)]
    [Android.Runtime.Register("zentano.droid.views.ForgottenPasswordStep4Fragment")]
    public class ForgottenPasswordStep4Fragment : BaseFragment<ForgotPasswordStep4ViewModel>, GenericContainerActivity.IOnBackPressedListener
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_forgotten_password_step4; } }

        public void HandleBackPress()
        {
            // Execute with no argument runs the command with a null parameter.
            ViewModel.LoginCommand.Execute();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Keep a handle back down to the main activity
            ((GenericContainerActivity)Activity).SetOnBackPressedListener(this);
        }
    }
}
