/*
 * Fragment bound to DisputeLoggedViewModel, shown in the generic_container_content area of the
 * GenericContainerAlternativeViewModel activity and not added to the back stack.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.DisputeLoggedFragment")]
    [MvxFragment(typeof(GenericContainerAlternativeViewModel), Resource.Id.generic_container_content, false)]
    public class DisputeLoggedFragment : BaseFragment<DisputeLoggedViewModel>
    {
        protected override int FragmentId => Resource.Layout.disputelogged_fragment;
    }
}
