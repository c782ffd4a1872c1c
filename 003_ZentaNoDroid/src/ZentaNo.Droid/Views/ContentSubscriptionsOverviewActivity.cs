/*
 * Portrait-locked screen for ContentSubscriptionsOverviewViewModel that only supplies its layout
 * to the generic base activity. The window does not resize or pan when the soft keyboard opens,
 * and the keyboard is hidden on entry.
 */
using Android.App;
using Android.Content;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustNothing | Android.Views.SoftInput.StateHidden, Name = "zentano.droid.views.ContentSubscriptionsOverviewActivity")]
    public class ContentSubscriptionsOverviewActivity : BaseActivity<ContentSubscriptionsOverviewViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.activity_content_subscriptions_overview;
    }
}
