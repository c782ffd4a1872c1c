/*
 * Fragment for SetSpendLimitViewModel, shown inside genericContainer of the
 * GenericContainerViewModel screen. The false flag keeps it off the back stack, and it only
 * supplies its layout.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    public class SetSpendLimitFragment : BaseFragment<SetSpendLimitViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_set_spend_limit;
            }
        }
    }
}
