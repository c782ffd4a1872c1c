/*
 * Tablet version of the first link-account step. It hooks into GenericContainerActivityTablet's
 * back handling only while resumed, turning back into the view model's close command.
 */
using ZentaNo.ViewModels;

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, false)]
    [Android.Runtime.Register("zentano.droid.views.LinkAccountStep1FragmentTablet")]
    public class LinkAccountStep1FragmentTablet : BaseFragment<LinkAccountStep1ViewModel>, GenericContainerActivityTablet.OnBackPressedListener
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_link_account_step1_tablet; } }

        public void HandleBackPress()
        {
            ViewModel.CloseCommand.Execute();
        }

        /// <summary>
        /// The as-cast yields null on any other host, so registering the listener requires this
        /// fragment to live inside GenericContainerActivityTablet.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            (this.Activity as GenericContainerActivityTablet).SetOnBackPressedListener(this);
        }

        public override void OnPause()
        {
            base.OnPause();
            (this.Activity as GenericContainerActivityTablet).SetOnBackPressedListener(null);
        }
    }
}
