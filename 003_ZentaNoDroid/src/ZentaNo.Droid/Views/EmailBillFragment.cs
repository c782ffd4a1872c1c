/*
 * Fragment for emailing a bill, shown in the generic_container_content area of the
 * GenericContainerAlternativeViewModel activity and not added to the back stack.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.EmailBillFragment")]
    [MvxFragment(typeof(GenericContainerAlternativeViewModel), Resource.Id.generic_container_content, false)]
    public class EmailBillFragment : BaseFragment<EmailBillViewModel>
    {
        protected override int FragmentId => Resource.Layout.emailbill_fragment;
    }
}
