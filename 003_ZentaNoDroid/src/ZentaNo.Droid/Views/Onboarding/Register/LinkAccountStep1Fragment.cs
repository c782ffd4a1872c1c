/*
 * Phone fragment for the first link-account step. While resumed it is the host
 * GenericContainerActivity's back-press listener, so back runs the view model's close command.
 */
using ZentaNo.ViewModels;

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, false)]
    [Android.Runtime.Register("zentano.droid.views.LinkAccountStep1Fragment")]
    public class LinkAccountStep1Fragment : BaseFragment<LinkAccountStep1ViewModel>, GenericContainerActivity.IOnBackPressedListener
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_link_account_step1; } }

        public void HandleBackPress()
        {
            ViewModel.CloseCommand.Execute();
        }

        public override void OnResume()
        {
            base.OnResume();
            (this.Activity as GenericContainerActivity).SetOnBackPressedListener(this);
        }

        /// <summary>
        /// Unregisters on pause so that back presses stop coming here once another screen covers
        /// this one; OnResume registers it again.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
            (this.Activity as GenericContainerActivity).SetOnBackPressedListener(null);
        }
    }
}
