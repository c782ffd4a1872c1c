/*
 * Provides the first screen of the account-linking flow: it sets the title, shows the first name
 * from the stored profile, moves on to LinkAccountStep2ViewModel on continue, and on close shuts
 * itself and opens LoggedInTabViewModel.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace ZentaNo.ViewModels
{
    public class LinkAccountStep1ViewModel : BaseViewModel
    {
        private IMvxCommand _continueCommand;
        private IMvxCommand _closeCommand;

        public override string GoogleAnalyticsTitle => "Link Accounts | Existing Customer Step 1";

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentaNo.ViewModels.LinkAccountStep1ViewModel"/> class.
        /// </summary>
        public LinkAccountStep1ViewModel()
        {
            // Setup data
            Title = "Link Accounts";
        }

        public string FirstName
        {
            get
            {
                // Read from SettingsManager's profile on every get, not stored in a field.
                return SettingsManager.GetProfile().FirstName;
            }
        }

        /// <summary>
        /// Gets the command to navigate to the next step
        /// </summary>
        public IMvxCommand ContinueCommand
        {
            get
            {
                return _continueCommand ??
                    (_continueCommand = new MvxCommand(() =>
                    {
                        ShowViewModel<LinkAccountStep2ViewModel>();
                    }));
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ??
                    (_closeCommand = new MvxCommand(() =>
                    {
                        // The close is requested before navigating to LoggedInTabViewModel, and
                        // both happen in one command execution.
                        Close(this);
                        ShowViewModel<LoggedInTabViewModel>();
                    }));
            }
        }
    }
}
