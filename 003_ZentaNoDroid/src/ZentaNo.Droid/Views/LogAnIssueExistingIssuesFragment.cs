/*
 * Shows the existing-issues list for LogAnIssueExistingIssuesViewModel in the general container of
 * GenericContainerViewModel; the true flag puts it on the back stack.
 */
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Runtime;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generalcontainer, true)]
    [Register("zentano.droid.views.LogAnIssueExistingIssuesFragment")]
    public class LogAnIssueExistingIssuesFragment : BaseFragment<LogAnIssueExistingIssuesViewModel>
    {
        protected override int FragmentId => Resource.Layout.LogAnIssueExistingIssuesFragment;
    }
}
