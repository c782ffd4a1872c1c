/*
 * A portrait activity for the email screen. In OnCreate it prepends a "Department" placeholder to
 * the view model's departments. Each time Subjects changes, it prepends a "Subject" placeholder.
 * The subscription token is disposed in OnDestroy.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;
using ZentaNo.Models;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(
     Theme = "@style/AppTheme",
     WindowSoftInputMode = SoftInput.StateAlwaysHidden | SoftInput.AdjustResize,
     ScreenOrientation = ScreenOrientation.Portrait)]
    public class
        EmailActivity : BaseActivity<EmailViewModel>
    {
        private IDisposable _itemSelectedToken;
        protected override int ContentLayoutId { get { return Resource.Layout.EmailView; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var departments = ViewModel.Departments;
            // This mutates the view model's list in place, so the placeholder becomes item 0 ahead
            // of the real departments.
            departments.Insert(0, new DropDownItem { Id = DropDownItem.DEFAULT_VALUE_ID, Title = "Department" });

            // The weak subscription keeps the view model from holding the activity. The token is
            // stored in a field so the handler stays subscribed while the activity lives.
            _itemSelectedToken = ViewModel.WeakSubscribe(() => ViewModel.Subjects, (sender, args) =>
            {
                var subjects = ViewModel.Subjects;
                // For example, three subjects become four entries with "Subject" first, while a
                // single subject is left alone.
                if (subjects.Count != 1)
                {
                    subjects.Insert(0, new DropDownItem { Id = DropDownItem.DEFAULT_VALUE_ID, Title = "Subject" });
                }
            });
        }

        protected override void OnDestroy()
        {
            // The token is disposed before base.OnDestroy so the handler no longer fires for a
            // destroyed activity.
            _itemSelectedToken.Dispose();
            _itemSelectedToken = null;
            base.OnDestroy();
        }
    }
}
