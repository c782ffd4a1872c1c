/*
 * Declares a portrait-only activity typed to AcceptPopupViewModel, whose ContentLayoutId override
 * returns the PopupView layout.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Subscription;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.Services;
using Android.Text;
using Android.Text.Method;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// AdjustNothing leaves the layout unchanged when the soft keyboard opens, StateHidden keeps
    /// the keyboard closed on entry, and Name fixes the activity's Android class name.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustNothing | SoftInput.StateHidden, Name = "zentano.droid.views.AcceptConfirmationActivityTablet")]
    public class AcceptConfirmationActivityTablet : BaseActivity<AcceptPopupViewModel>
    {
        protected override int ContentLayoutId => Resource.Layout.PopupView;
    }
}
