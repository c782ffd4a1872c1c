/*
 * Second step of viewing a PUK on tablets, a command-centre fragment bound to
 * ViewPUKStep2ViewModel with the PukStep2View layout.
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
using Android.Support.V4.Content;
using Android.Content.Res;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Unlike most fragments here, this one passes true, so it is added to the back stack when
    /// shown.
    /// </summary>
    [MvxFragment(typeof(CommandCentreViewModel), Resource.Id.content_frame, true)]
    [Register("zentano.droid.views.ViewPukStep2FragmentTablet")]
    public class ViewPukStep2FragmentTablet : BaseFragment<ViewPUKStep2ViewModel>
    {
        protected override int FragmentId => Resource.Layout.PukStep2View;
    }
}
