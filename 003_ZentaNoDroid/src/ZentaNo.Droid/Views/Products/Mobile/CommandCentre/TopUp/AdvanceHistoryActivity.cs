/*
 * Portrait activity that lists past advance top-ups through AdvanceTopUpHistoryViewModel. Its only
 * code gives the base activity the history layout.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;
using ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp;
using MvvmCross.Core.ViewModels;


namespace ZentaNo.Droid.Views.Products.Mobile.CommandCentre.TopUp
{
    /// <summary>
    /// The keyboard stays hidden when the screen opens, and the window resizes when the keyboard
    /// appears; the screen is locked to portrait.
    /// </summary>
    [Activity(Theme = "@style/AppTheme"
        , WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden
        , ScreenOrientation = ScreenOrientation.Portrait)]

    [Register("zentano.droid.views.AdvanceHistoryActivity")]
    public class AdvanceHistoryActivity : BaseActivity<AdvanceTopUpHistoryViewModel>
    {
        /// <summary>
        /// Layout resource the base activity uses for this screen.
        /// </summary>
        protected override int ContentLayoutId
        {
            get { return Resource.Layout.advanceTopUpHistory; }
        }
    }
}
