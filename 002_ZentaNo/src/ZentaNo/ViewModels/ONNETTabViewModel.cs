/*
 * Drives the tab shown while the device is judged to be on-network, and moves the app elsewhere
 * when that status or the connection changes. The constructor takes security, products, billing
 * and connectivity services and marks the welcome screen as viewed. Start and ReloadFromBundle
 * both set the stored tab state to LoggedOut. On iOS, Start subscribes ConnectivityChanged to the
 * connectivity service and Dispose removes it, so Dispose belongs after Start. The handler clears
 * the cache, rechecks on-network status and then opens either LoggedOutTabViewModel or a new
 * ONNETTabViewModel, with NavigatedAway guarding against navigating a second time.
 */
using System;
using System.Linq;
using System.Net;
using MvvmCross.Core.ViewModels;
using ZentaNo.Navigation;
using ZentaNo.Enumerations;
using ZentaNo.Extensions;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Interfaces;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class ONNETTabViewModel : BaseLoginViewModel, IDisposable
    {
        /// <summary>
        /// Static, so both flags are shared by every instance and keep their values after this
        /// instance is disposed; each connectivity change first resets both to false and sets them
        /// only when a loss is found.
        /// </summary>
        public static bool ConnectivityLostResult = false;
        public static bool OnnetLostResult = false;
        /// <summary>
        /// Set once the handler has navigated away; it is checked after the await because another
        /// change event can finish first and navigate already.
        /// </summary>
        public bool NavigatedAway = false;

        SlideOutMenuViewModel _slideOutMenu;
        DashboardViewModel _dashboard;
        MyBillProductWalletViewModel _myBill;
        PersonalDashboardContainerViewModel _myProducts;
        TrackSearchViewModel _track;
        LoginViewModel _login;
        GetHelpViewModel _getHelp;
        GetHelpDetailViewModel _getHelpTablet;

        IMvxCommand _androidLoadOnnetProductCommand;
        IMvxCommand _androidLoadOnnetBillCommand;
        MvxCommand _navigateToShopCommand;

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "ONNET View";
            }
        }

        protected ISecurityManager SecurityManager { get; }
        protected IProductsManager ProductsManager { get; }
        protected IBillingManager BillingManager { get; }
        public IConnectivityService ConnectivityService { get; }

        /// <summary>
        /// The session-expired modal is shown only when the caller passes true; false does nothing.
        /// </summary>
        public void Init(bool sessionExpired)
        {
            if (sessionExpired)
            {
                ShowLoginSessionExpiredModal();
            }
        }

        public ONNETTabViewModel(
            ISecurityManager securityManager,
            IProductsManager productsManager,
            IConnectivityService connectivity,
            IBillingManager billingManager)
        {
            SecurityManager = securityManager;
            ProductsManager = productsManager;
            BillingManager = billingManager;
            ConnectivityService = connectivity;

            SettingsManager.SetWelcomeScreenViewed(true);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // Restoring from a bundle sets the same tab state as Start, so either entry path
            // leaves it as LoggedOut.
            SettingsManager.SetTabState(CurrentTab.LoggedOut);
        }

        public override void Start()
        {
            base.Start();

            // Subscription happens only on iOS, and Dispose checks the same condition before
            // removing it.
            if (App.OS == OS.Ios)
            {
                ConnectivityService.ConnectivityChanged += ConnectivityChanged;
            }

            SettingsManager.SetTabState(CurrentTab.LoggedOut);
        }

        #region "Navigation"
        public SlideOutMenuViewModel SlideOutMenu
        {
            get
            {
                // The backing field is passed by ref so CreateViewModel can assign it directly;
                // every navigation property below follows the same pattern.
                return this.CreateViewModel(ref _slideOutMenu);
            }
        }

        public DashboardViewModel Dashboard
        {
            get
            {
                return this.CreateViewModel(ref _dashboard);
            }
        }

        public MyBillProductWalletViewModel ONNETMyBill
        {
            get
            {
                return this.CreateViewModel(ref _myBill);
            }
        }

        public PersonalDashboardContainerViewModel ONNETMyProducts
        {
            get
            {
                return this.CreateViewModel(ref _myProducts);
            }
        }

        public TrackSearchViewModel ONNETTrack
        {
            get
            {
                return this.CreateViewModel(ref _track);
            }
        }

        public LoginViewModel Login
        {
            get
            {
                return this.CreateViewModel(ref _login);
            }
        }

        public GetHelpViewModel GetHelp
        {
            get
            {
                return this.CreateViewModel(ref _getHelp);
            }
        }

        public GetHelpDetailViewModel GetHelpTablet
        {
            get
            {
                return this.CreateViewModel(ref _getHelpTablet);
            }
        }
        #endregion

        /// <summary>
        /// The connection state is read from the sender, not from the ConnectivityService property,
        /// and the cache is cleared on every change, connected or not, before any check runs.
        /// </summary>
        public async void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            var connectivityService = sender as IConnectivityService;
            await CacheHelper.ClearCacheAsync();
            ConnectivityLostResult = false;
            OnnetLostResult = false;
            if (connectivityService.IsConnected)
            {
                var connectionTypes = connectivityService.ConnectionTypes.ToList();
                try
                {
                    //determine onnet status
                    var previousOnnetMsisdn = SettingsManager.GetMSISDN();
                    // The MSISDN was stored just before this call and is compared after it;
                    // CheckOnnet receives SettingsManager, so it can change the stored number that
                    // the later comparison reads.
                    var isOnnet = await ONNetHelper.CheckOnnet(SettingsManager, SecurityManager, nameof(ONNETTabViewModel));
                    if (!NavigatedAway)
                    {
                        if (!isOnnet)
                        {
                            // Off-network: flag the loss, open the logged-out tab, then Dispose to
                            // drop the iOS subscription so this instance handles no further
                            // events.
                            OnnetLostResult = true;
                            ShowViewModel<LoggedOutTabViewModel>();
                            NavigatedAway = true;
                            Dispose();
                            return;
                        }
                        else
                        {
                            // Still on-network but with a different number, for example stored
                            // value A before the check and B after: a fresh ONNETTabViewModel is
                            // opened for the new number and this one is disposed.
                            if (previousOnnetMsisdn != SettingsManager.GetMSISDN())
                            {
                                ShowViewModel<ONNETTabViewModel>();
                                NavigatedAway = true;
                                Dispose();
                            }
                        }
                    }
                }
                catch (NotConnectedException)
                {
                    ShowNotConnectedModalPopup();
                }
                catch (NotLoggedInException)
                {
                    LoginSessionExpiredCommand.Execute();
                }
                catch (WebException)
                {
                    PrirodexNotReachableModalPopup();
                }
                catch (Exception ex)
                {
                    // Being last, this catch only handles errors not matched by the not-connected,
                    // not-logged-in or web exception cases above.
                    ShowGenericErrorModalPopup(ex);
                }
            }
            else
            {
                //No Network
                if (!NavigatedAway)
                {
                    // With no network the stored ONNET setting is cleared and both static flags
                    // are set, so ConnectivityLostResult is true only on this path.
                    SettingsManager.SetONNET(false);
                    ConnectivityLostResult = true;
                    OnnetLostResult = true;
                    ShowViewModel<LoggedOutTabViewModel>();
                    NavigatedAway = true;
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Each command is built on first read and kept in its field through ??, so later reads
        /// return the same instance.
        /// </summary>
        public IMvxCommand AndroidLoadOnnetProductCommand => _androidLoadOnnetProductCommand ??
            (_androidLoadOnnetProductCommand = new MvxCommand(() =>
            {
                ShowViewModel<PersonalDashboardContainerViewModel>();
            }));

        public IMvxCommand AndroidLoadOnnetBillCommand => _androidLoadOnnetBillCommand ??
            (_androidLoadOnnetBillCommand = new MvxCommand(() =>
            {
                ShowViewModel<MyBillProductWalletViewModel>();
            }));

        // Opens Side Menu
        public void ShowLeftMenu()
        {
            ShowViewModel<SlideOutMenuViewModel>();
        }

        /// <summary>
        /// Only undoes the iOS event subscription; the connectivity handler calls it after every
        /// navigation away.
        /// </summary>
        public void Dispose()
        {
            if (App.OS == OS.Ios)
            {
                // unsubscribing iOS events to prevent memory leaks
                ConnectivityService.ConnectivityChanged -= ConnectivityChanged;
            }
        }

        /// <summary>
        /// Opens the generic web view on the Shop link, with JustPopMe as the go-back behaviour,
        /// Back as the dismissal type and an analytics title taken from the link.
        /// </summary>
        public MvxCommand NavigateToShopCommand => _navigateToShopCommand ?? (_navigateToShopCommand = new MvxCommand(
            () =>
            {
                ShowViewModel<GenericWebViewViewModel>(
                    new
                    {
                        webViewLink = WebViewLink.Shop,
                        GoBack = GenericWebViewGoBack.JustPopMe,
                        AnalyticsTitle = WebViewLink.Shop.ToAnalyticsTitle(),
                        Dismissal = DismissalType.Back
                    });
            }));
    }
}
