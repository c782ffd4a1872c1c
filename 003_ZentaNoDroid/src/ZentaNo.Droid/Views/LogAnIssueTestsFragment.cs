/*
 * Shows the issue tests screen for LogAnIssueTestsViewModel in the general container, added to the
 * back stack, using the LogAnIssueTestsLayout layout.
 */
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Runtime;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generalcontainer,true)]
    [Register("zentano.droid.views.LogAnIssueTestsFragment")]
    public class LogAnIssueTestsFragment : BaseFragment<LogAnIssueTestsViewModel>
    {
        protected override int FragmentId => Resource.Layout.LogAnIssueTestsLayout;
    }
}
