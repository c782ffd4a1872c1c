/*
 * Second upgrade step on tablets, shown in the command centre and bound to UpgradeStep2ViewModel
 * with the UpgradeStep2View layout.
 */
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;
using Android.Runtime;
using Android.Support.V4.App;
using MvvmCross.Droid.Shared.Attributes;
using Android.Support.V7.Widget;
using ZentaNo.Services;
using Android.Text;
using Android.Text.Method;
using Android.Widget;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// true adds this step to the back stack, so going back can return to the previous screen.
    /// </summary>
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.content_frame, true)]
    [Register("zentano.droid.views.UpgradeStep2FragmentTablet")]
    public class UpgradeStep2FragmentTablet : BaseFragment<UpgradeStep2ViewModel>
    {
        protected override int FragmentId => Resource.Layout.UpgradeStep2View;
    }
}
