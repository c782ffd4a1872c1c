/*
 * Portrait activity that shows GetHelpDetailViewModel through the GetHelpDetailscreen layout and
 * adds no code of its own.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// SingleTop reuses an instance already at the top of the task.
    /// </summary>
    [Activity(
        Theme = "@style/AppTheme",
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTop)]
    public class GetHelpDetailActivity : BaseActivity<GetHelpDetailViewModel>
    {
        protected override int ContentLayoutId { get { return Resource.Layout.GetHelpDetailscreen; } }
    }
}
