/*
 * Fragment for ConfirmBundleViewModel, placed in genericContainer of the GenericContainerViewModel
 * screen. The false flag keeps it off the back stack, and it only supplies its layout.
 */
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    public class ConfirmBundleFragment : BaseFragment<ConfirmBundleViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_confirm_bundle;
            }
        }
    }
}
