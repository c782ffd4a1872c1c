/*
 * Fragment for UpgradeStep2ViewModel, placed in genericContainer of the GenericContainerViewModel
 * screen and added to the back stack. It only supplies its layout.
 */
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, true)]
    public class UpgradeStep2Fragment : BaseFragment<UpgradeStep2ViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_upgrade_step2;
            }
        }
    }
}
