/*
 * Shows the success screen for AdvanceTopUpSuccessViewModel as an MvvmCross fragment, placed in
 * the container view of GenericContainerViewModel and built from the advance_success layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.container, false)]
    [Register ("zentano.droid.views.AdvanceSuccessFragment")]
    public class AdvanceSuccessFragment : BaseFragment<AdvanceTopUpSuccessViewModel>
    {
        protected override int FragmentId => Resource.Layout.advance_success;
    }
}
