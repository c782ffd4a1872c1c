/*
 * Declares a portrait-only Android activity bound to PopupViewModel through BaseActivity, which
 * supplies only the cancel confirmation layout id.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Subscription;
using Fragment = Android.Support.V4.App.Fragment;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The fixed Name gives the Java class a stable name. AdjustNothing keeps the layout from
    /// resizing when the keyboard opens, and StateHidden keeps the keyboard closed on entry.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustNothing | Android.Views.SoftInput.StateHidden, Name = "zentano.droid.views.CancelConfirmationActivity")]
    public class CancelConfirmationActivity : BaseActivity<PopupViewModel>
    {
        /// <summary>
        /// Overrides the base class's layout id with activity_cancel_confirmation; the class adds
        /// no other behaviour.
        /// </summary>
        protected override int ContentLayoutId => Resource.Layout.activity_cancel_confirmation;
    }
}
