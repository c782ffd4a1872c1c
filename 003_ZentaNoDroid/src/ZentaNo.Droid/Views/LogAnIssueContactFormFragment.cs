/*
 * Shows the issue contact form for LogAnIssueContactFormViewModel in the general container of
 * GenericContainerViewModel; the attribute's true flag adds the transaction to the back stack.
 */
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Runtime;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.generalcontainer, true)]
    [Register("zentano.droid.views.LogAnIssueContactFormFragment")]
    public class LogAnIssueContactFormFragment : BaseFragment<LogAnIssueContactFormViewModel>
    {
        protected override int FragmentId => Resource.Layout.LogAnIssueContactFormFragment;
    }
}
