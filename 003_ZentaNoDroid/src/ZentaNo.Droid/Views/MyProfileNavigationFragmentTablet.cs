/*
 * Left-hand My Profile menu for the tablet two-panel layout. The selected index comes in through
 * the constructor, is kept in Arguments, and is used in OnCreate to build the view model directly.
 * OnCreateView then weakly subscribes to ChangePasswordIsSelected, so the change-password item is
 * recoloured whenever that flag changes. The subscription token is released in OnDestroy.
 */
using System;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using MvvmCross.Platform.WeakSubscription;
using ZentaNo.Droid.Controls;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    public class MyProfileNavigationFragmentTablet : BaseFragment<MyProfileNavigationViewModel>//Added Tablet
    {
        private IDisposable _myProfileToken;
        private IDisposable _changePasswordToken;
        private IDisposable _manageSecurityToken;

        private PrirodexTextView _changePasswordMenuItem;

        /// <summary>
        /// Index handed to MyProfileNavigationViewModel; the account password fragment passes 1.
        /// </summary>
        private int _selectedIndex;

        protected override int FragmentId => Resource.Layout.my_profile_navigation_fragment_tablet;//Added Tablet

        protected override bool CanBindHud => false;

        /// <summary>
        /// Android recreates fragments through this parameterless constructor, so the index must
        /// then come from Arguments.
        /// </summary>
        public MyProfileNavigationFragmentTablet()
        {
        }

        /// <summary>
        /// The index goes into Arguments as well as the field, so it survives recreation of the
        /// fragment.
        /// </summary>
        public MyProfileNavigationFragmentTablet(int selectedIndex)
        {
            _selectedIndex = selectedIndex;
            var args = new Bundle();
            args.PutInt("selectedIndex", selectedIndex);
            Arguments = args;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            CanBindTitle = false;
            base.OnCreate(savedInstanceState);
            if (Arguments != null)
                _selectedIndex = Arguments.GetInt("selectedIndex", _selectedIndex);
            ViewModel = new MyProfileNavigationViewModel(_selectedIndex);
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _changePasswordMenuItem = view.FindViewById<PrirodexTextView>(Resource.Id.change_password_menu_item);
            // A weak subscription does not keep the fragment alive from the view model. The token
            // is held so OnDestroy can end it.
            _changePasswordToken = ViewModel.WeakSubscribe(() => ViewModel.ChangePasswordIsSelected, (sender, args) => AdjustSelectionColors());
            AdjustSelectionColors();
            return view;
        }

        /// <summary>
        /// Selected item text is white; otherwise it is elritroBlue.
        /// </summary>
        private void AdjustSelectionColors()
        {
            if (ViewModel.ChangePasswordIsSelected)
            {
                _changePasswordMenuItem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.white));
            }
            else
            {
                _changePasswordMenuItem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.elritroBlue));
            }
        }

        public override void OnDestroy()
        {
            _myProfileToken?.Dispose();
            _myProfileToken = null;
            // Disposing the token stops further AdjustSelectionColors calls after the view is
            // gone.
            _changePasswordToken.Dispose();
            _changePasswordToken = null;
            base.OnDestroy();
        }
    }
}
