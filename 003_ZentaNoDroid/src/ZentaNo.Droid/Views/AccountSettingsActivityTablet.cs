/*
 * Landscape tablet activity for account settings, whose fragments fill its content frame; while
 * resumed it listens for the view model's DataLoaded event and responds by running
 * PersonalDetailsCommand, so the personal details section opens once data arrives.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.AppCompat;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.UserLandscape,
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateAlwaysHidden,
        Name = "zentano.droid.views.AccountSettingsActivityTablet")]
    public class AccountSettingsActivityTablet : BaseCachingFragmentActivity<AccountSettingsViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.accountsettings_layout_tablets;

        protected override bool CanBindHud => false;

        protected override void OnResume()
        {
            base.OnResume();
            // Subscribed here and removed in OnPause, so the handler is attached only while the
            // activity is visible and does not pile up across resumes.
            ViewModel.DataLoaded += ViewModel_DataLoaded;
        }

        protected override void OnPause()
        {
            ViewModel.DataLoaded -= ViewModel_DataLoaded;
            base.OnPause();
        }

        private void ViewModel_DataLoaded(object sender, EventArgs e)
        {
            ViewModel.PersonalDetailsCommand.Execute();
        }
    }
}
