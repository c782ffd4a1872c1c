/*
 * Shows the issue landing screen for LogAnIssueLandingViewModel in the general container of
 * GenericContainerViewModel, without the back-stack flag the other issue screens set.
 */
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Runtime;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generalcontainer)]
    [Register("zentano.droid.views.LogAnIssueLandingFragment")]
    public class LogAnIssueLandingFragment : BaseFragment<LogAnIssueLandingViewModel>
    {
        protected override int FragmentId => Resource.Layout.LogAnIssueLandingFragment;
    }
}
