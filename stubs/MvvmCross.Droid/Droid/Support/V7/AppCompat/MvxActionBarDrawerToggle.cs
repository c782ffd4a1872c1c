// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Support.V7.AppCompat): the drawer toggle of the support action bar
// (the toolbar's button opens and closes the drawer).
using Android.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxActionBarDrawerToggle : ActionBarDrawerToggle
    {
        public MvxActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes,
            int closeDrawerContentDescRes)
            : base(activity, drawerLayout, toolbar, openDrawerContentDescRes, closeDrawerContentDescRes)
        {
        }
    }
}
