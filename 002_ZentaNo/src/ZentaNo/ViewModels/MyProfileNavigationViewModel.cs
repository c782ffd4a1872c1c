/*
 * Tracks which of two profile sections, password change or security settings, is highlighted, and
 * navigates to it. The constructor picks the first highlight from an index, and each command sets
 * both flags so that exactly one is true before showing its screen.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
    public class MyProfileNavigationViewModel : BaseViewModel
    {
        private bool _changePasswordIsSelected;
        private bool _manageSecurityIsSelected;
        private MvxCommand _changePasswordCommand;
        private MvxCommand _manageSecurityCommand;


        public override string GoogleAnalyticsTitle
        {
            get { return ""; }
        }

        public bool IsOnnet
        {
            // Read from SettingsManager on every access and not cached; no change notification is
            // raised when the setting changes.
            get { return SettingsManager.GetONNET(); }
        }

        /// <summary>
        /// Index 1 selects password and 2 selects security; 0 selects neither, and any other value,
        /// such as 5 or -1, falls back to password.
        /// </summary>
        public MyProfileNavigationViewModel(int selectedIndex)
        {
            if (selectedIndex == 1)
            {
                ChangePasswordIsSelected = true;
            }
            else if (selectedIndex == 2)
            {
                ManageSecurityIsSelected = true;
            }
            else if (selectedIndex != 0)
            {
                ChangePasswordIsSelected = true;
            }


        }

        public bool ChangePasswordIsSelected
        {
            get { return _changePasswordIsSelected; }
            set { SetProperty(ref _changePasswordIsSelected, value); }
        }

        public bool ManageSecurityIsSelected
        {
            get { return _manageSecurityIsSelected; }
            set { SetProperty(ref _manageSecurityIsSelected, value); }
        }

        public MvxCommand ChangePasswordCommand
        {
            get
            {
                // Created on first access and cached, like the security command below.
                return _changePasswordCommand ?? (_changePasswordCommand = new MvxCommand(() =>
                {
                    ChangePasswordIsSelected = true;
                    ManageSecurityIsSelected = false;

                    ShowViewModel<MyProfileAccountPasswordViewModel>();

                }));
            }
        }

        public MvxCommand ManageSecurityCommand
        {
            get
            {
                return _manageSecurityCommand ?? (_manageSecurityCommand = new MvxCommand(() =>
                {
                    ChangePasswordIsSelected = false;
                    ManageSecurityIsSelected = true;

                    ShowViewModel<SecuritySettingsViewModel>();

                }));
            }
        }
    }
}
