/*
 * Fragment bound to EmailBillOTPViewModel in the GenericContainerAlternativeViewModel activity;
 * unlike its email bill siblings it is added to the back stack, so Back removes it and shows the
 * prior fragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.EmailBillOTPFragment")]
    [MvxFragment(typeof(GenericContainerAlternativeViewModel), Resource.Id.generic_container_content, true)]
    public class EmailBillOTPFragment : BaseFragment<EmailBillOTPViewModel>
    {
        protected override int FragmentId => Resource.Layout.emailbillotp_fragment;
    }
}
