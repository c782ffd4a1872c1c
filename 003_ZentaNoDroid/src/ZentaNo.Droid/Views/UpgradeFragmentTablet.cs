/*
 * Tablet command-centre fragment for the upgrade screen, bound to UpgradeViewModel; naming the
 * UpgradeView layout is its only code.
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
    /// Shown in the content frame with false, so the first upgrade step is not added to the back
    /// stack.
    /// </summary>
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.content_frame, false)]
    [Register("zentano.droid.views.UpgradeFragmentTablet")]
    public class UpgradeFragmentTablet : BaseFragment<UpgradeViewModel>
    {
        protected override int FragmentId => Resource.Layout.UpgradeView;
    }
}
