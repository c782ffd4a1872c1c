/*
 * Hosts the pre-login tab: it exposes the login child view model, records LoggedOut as the current
 * tab, and on iOS listens for connectivity changes from Start onward. When the connection returns
 * and the ONNET check succeeds, it shows ONNETTabViewModel, unsubscribes through Dispose and sets
 * NavigatedAway so later events cannot navigate again. Init may open a session-expired modal. A
 * separate method chooses an error popup from static flags on ONNETTabViewModel and then resets
 * both flags.
 */
using System;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using ZentaNo.Enumerations;
using ZentaNo.Services;
using ZentaNo.Helpers;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class LoggedOutTabViewModel : BaseLoginViewModel, IDisposable
    {
		public override string GoogleAnalyticsTitle { get { return "Pre-Login | Quick Links"; } }

        LoginViewModel _login;
        /// <summary>
        /// Becomes true after the handler switches to the ONNET tab and blocks any further switch;
        /// it is public, so other code can also set it.
        /// </summary>
        public bool NavigatedAway = false;

        protected ISecurityManager SecurityManager {  get; }
        public IConnectivityService ConnectivityService { get; } 

        /// <summary>
        /// Navigation parameter: true opens the session-expired modal, false does nothing.
        /// </summary>
        public void Init(bool sessionExpired)
        {
            if (sessionExpired)
            {
                ShowLoginSessionExpiredModal();
            }
        }

        public LoggedOutTabViewModel(ISecurityManager securityManager, IConnectivityService connectivity)
        {
            SecurityManager = securityManager;
            ConnectivityService = connectivity;
        }
           
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            SettingsManager.SetTabState(CurrentTab.LoggedOut);
        }
      
        public override void Start()
        {
            base.Start();
            // Subscription happens only on iOS, and Dispose checks the same condition, so
            // attaching and detaching stay paired.
            if (App.OS == OS.Ios)
            {
                ConnectivityService.ConnectivityChanged += ConnectivityChanged; 
            }
            SettingsManager.SetTabState(CurrentTab.LoggedOut);
        }

        public LoginViewModel Login { get { return this.CreateViewModel(ref _login); } }

        /// <summary>
        /// Example: an event with IsConnected true, a successful check and NavigatedAway false
        /// shows the ONNET tab, detaches the handler and sets the flag; with IsConnected false only
        /// the cache is cleared.
        /// </summary>
        public async void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var service = sender as IConnectivityService;
            await CacheHelper.ClearCacheAsync();
            if (service.IsConnected)
            {
                var onnetResult = await ONNetHelper.CheckOnnet(SettingsManager, SecurityManager, "LoggedOutTabViewModel");
                if (onnetResult && NavigatedAway == false)
                {
                    ShowViewModel<ONNETTabViewModel>();
                    Dispose();
                    NavigatedAway = true;
                }
            }
        }
        public bool IsOnnet { get { return SettingsManager.GetONNET(); } }

        public void ShowLogin()
        {
            ShowViewModel<LoginViewModel>();
        }

        public void ShowConnectivityErrorModalPopup()
        {
            // The not-reachable popup takes precedence: if both flags are true, only it is shown.
            if (ONNETTabViewModel.ConnectivityLostResult)
            {
                PrirodexNotReachableModalPopup();
            }
            else if (ONNETTabViewModel.OnnetLostResult)
            {
                OnnetConnectivityLostModalPopup();
            }
            // Both flags are cleared whether or not a popup was shown, so each setting of a flag
            // produces at most one popup.
            ONNETTabViewModel.ConnectivityLostResult = false;
            ONNETTabViewModel.OnnetLostResult = false;
        }

        public void Dispose()
        {
            if (App.OS == OS.Ios)
            {
                ConnectivityService.ConnectivityChanged -= ConnectivityChanged;
            }
        }
    } 
}
