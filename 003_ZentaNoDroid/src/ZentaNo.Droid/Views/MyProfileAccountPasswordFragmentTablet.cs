/*
 * Tablet account password fragment that MvvmCross places in the right-hand container of the
 * two-panel screen. While it is created, it makes sure the left pane shows the My Profile
 * navigation fragment with entry 1 selected.
 */
using MvvmCross.Droid.Shared.Attributes;
using Android.OS;
using ZentaNo.ViewModels;
using ZentaNo.Droid.Helpers;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.RHSContainer)] //Added Tablet
    public class MyProfileAccountPasswordFragmentTablet : BaseFragment<MyProfileAccountPasswordViewModel>
    {
        protected override int FragmentId => Resource.Layout.my_profile_account_password_fragment_tablet;
     
        public override void OnCreate(Bundle savedInstanceState)
        {

            var myProfileMenuFragment = Activity.SupportFragmentManager.FindFragmentById(Resource.Id.lhs_frame);

            // If lhs_frame is empty, the null-conditional yields null, which also differs from the
            // navigation type, so a fresh menu is installed. A menu that is already present is
            // left alone, which avoids rebuilding it.
            if (myProfileMenuFragment?.GetType() != typeof(MyProfileNavigationFragmentTablet))
            {
                FragmentManager.BeginTransaction().Replace(NavigationFrame, new MyProfileNavigationFragmentTablet(1), "lhsMyProfileNav").Commit();
            }
            base.OnCreate(savedInstanceState);
        }
    }
}
