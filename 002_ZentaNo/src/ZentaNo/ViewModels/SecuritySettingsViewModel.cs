/*
 * Lets the user view and edit three stored settings, the ONNET flag, the MSISDN and the server
 * base URL, by reading them from SettingsManager and writing them back on save. The constructor,
 * Start and Init each reload all three values, so whichever of them runs last shows what is
 * currently stored. Edits stay only in the bound properties until SaveCommand runs.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class SecuritySettingsViewModel : BaseViewModel
    {
        bool _isONNET;
        string _serverBase;
        string _msisdn;

        IMvxCommand _saveCommand;

        public SecuritySettingsViewModel()
        {
            Title = "Security Settings";
            IsONNET = SettingsManager.GetONNET();
            MSISDN = SettingsManager.GetMSISDN();
            ServerBase = SettingsManager.GetServerBaseURL();
        }

        public override void Start()
        {
            base.Start();

            // Reloading here as well as in the constructor picks up any stored values that changed
            // after the view model was built.
            IsONNET = SettingsManager.GetONNET();
            MSISDN = SettingsManager.GetMSISDN();
            ServerBase = SettingsManager.GetServerBaseURL();
        }


        public void Init()
        {
            IsONNET = SettingsManager.GetONNET();
            MSISDN = SettingsManager.GetMSISDN();
            ServerBase = SettingsManager.GetServerBaseURL();
        }

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Manage My Security | My Profile";
            }
        }

        public bool IsONNET
        {
            get { return _isONNET; }
            set { SetProperty(ref _isONNET, value); }
        }

        public string ServerBase
        {
            get { return _serverBase; }
            set { SetProperty(ref _serverBase, value); }
        }

        public string MSISDN
        {
            get { return _msisdn; }
            set { SetProperty(ref _msisdn, value); }
        }

        /// <summary>
        /// The command is created on first access and then cached, so every binding shares one
        /// instance. It writes the three values in order with no checks, so empty or null values
        /// are stored as given. It then shows the success popup through InvokeOnMainThread so the
        /// popup opens on the UI thread.
        /// </summary>
        public IMvxCommand SaveCommand => _saveCommand ??
            (_saveCommand = new MvxCommand(() =>
            {
                SettingsManager.SetONNET(IsONNET);
                SettingsManager.SetMSISDN(MSISDN);
                SettingsManager.SetServerBaseURL(ServerBase);

                InvokeOnMainThread(() => ShowModalPopup("Success", "Settings successfully saved."));
            }));
    }
}
