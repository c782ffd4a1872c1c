/*
 * Confirmation fragment shown after forgotten credentials are sent, added to the back stack. While
 * its view exists it takes over the host's back button, so pressing back closes the whole activity
 * instead of popping fragments.
 */
using ZentaNo.ViewModels;

using Android.OS;
using Android.Views;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, true)]
    [Android.Runtime.Register("zentano.droid.views.ForgottenCredentialsSentFragment")]
    public class ForgottenCredentialsSentFragment : BaseFragment<ForgottenCredentialsSentViewModel>, GenericContainerActivity.IOnBackPressedListener
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_forgotten_credentials_sent; } }

        public void HandleBackPress()
        {
            Activity.Finish();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Keep a handle back down to the main activity
            ((GenericContainerActivity)Activity).SetOnBackPressedListener(this);
        }

        /// <summary>
        /// Clears the listener when the view is torn down, pairing with the registration in
        /// OnViewCreated, so the host stops routing back presses to this fragment.
        /// </summary>
        public override void OnDestroyView()
        {
            ((GenericContainerActivity)Activity).ClearOnBackPressedListener();
            base.OnDestroyView();
        }
    }
}
