/*
 * Tablet command-centre fragment for SMS and MMS bundles, bound to SmsMmsBundlesViewModel; it only
 * supplies the SmsMmsBundlesView layout.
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

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Placed in the command-centre content frame and kept off the back stack.
    /// </summary>
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.content_frame, false)]
    [Register("zentano.droid.views.SmsMmsBundlesFragmentTablet")]
    public class SmsMmsBundlesFragmentTablet : BaseFragment<SmsMmsBundlesViewModel>
    {
        protected override int FragmentId => Resource.Layout.SmsMmsBundlesView;
    }
}
