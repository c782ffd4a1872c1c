/*
 * Fragment bound to EmailBillFinalViewModel, shown in the generic_container_content area of the
 * GenericContainerAlternativeViewModel activity and not added to the back stack.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.EmailBillFinalFragment")]
    [MvxFragment(typeof(GenericContainerAlternativeViewModel), Resource.Id.generic_container_content, false)]
    public class EmailBillFinalFragment : BaseFragment<EmailBillFinalViewModel>
    {
        protected override int FragmentId => Resource.Layout.emailbillfinal_fragment;
    }
}
