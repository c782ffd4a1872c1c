/*
 * Tablet fragment that shows SMSViewModel with the SMSFragment layout, hosted in rhsFrame under
 * either ONNETTabViewModel or LoggedInTabViewModel.
 */
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Android.Runtime.Register("zentano.droid.views.SMSFragmentTablet")]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.rhsFrame, false)]
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.rhsFrame, false)]
    public class SMSFragmentTablet
        : BaseFragment<SMSViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.SMSFragment; } }
    }
}
