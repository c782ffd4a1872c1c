/*
 * Backs the slide-out menu. On Start it fetches menu entries from IMenuManager into MenuItems and
 * then signals listeners. A tap goes through NavigateCommand to CheckWhereToNavigate, which may
 * first await the view-supplied CloseMenuBeforeNavigatingAsync and then switches on the entry's
 * Value to pick a Show method. Most Show methods choose a screen from the login state, the ONNET
 * flag in SettingsManager and whether DeviceInfoService reports a mobile device, passing tab
 * parameters marked as coming from quicklinks. Fixed commands for inbox, help, password,
 * deregistration, tracking and fault logging are created on first read and cached.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Navigation;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class SlideOutMenuViewModel : BaseViewModel
    {
        /// <summary>
        /// This is a plain field, so setting it raises no change notification. Listeners that need
        /// the moment of loading use QuicklinksLoadedEvent or LoadQuickLinks.
        /// </summary>
        public bool QuicklinksLoaded = false;
        public event EventHandler QuicklinksLoadedEvent;
        public override string GoogleAnalyticsTitle
        {
            get
            {
                // Evaluated on each read, so the title follows the login state at that moment.
                return Utilities.IsLoggedIn() ? "Post-Login | Slide Out Menu" : "Onnet | Slide Out Menu";
            }
        }

        protected IMenuManager MenuManager { get; }
        protected IDeviceInfoService DeviceInfoService { get; }
        /// <summary>
        /// Set by the view. LoadMenuItemsAsync invokes it after MenuItems has been replaced.
        /// </summary>
        public Action LoadQuickLinks { get; set; }

        public SlideOutMenuViewModel(IMenuManager menuManager, IDeviceInfoService deviceInfoService)
        {
            MenuManager = menuManager;
            DeviceInfoService = deviceInfoService;
            MenuItems = new ObservableCollection<MenuItemViewModel>();
        }

        public string MenuTitle
        {
            get
            {
                // Logged-in users see their profile's first and last name. Otherwise the value
                // from GetMSISDN is shown.
                return IsLoggedIn ? $"{SettingsManager.GetProfile().FirstName} {SettingsManager.GetProfile().LastName}" : SettingsManager.GetMSISDN();
            }
        }

        private LoadingStateType _fetchMenuItemsStatus;

        public LoadingStateType FetchMenuItemsStatus
        {
            get { return _fetchMenuItemsStatus; }
            set { SetProperty(ref _fetchMenuItemsStatus, value); }
        }

        private ObservableCollection<MenuItemViewModel> _menuItems;

        public ObservableCollection<MenuItemViewModel> MenuItems
        {
            get { return _menuItems; }
            set { SetProperty(ref _menuItems, value); }
        }

        public bool IsLoggedIn
        {
            get
            {
                return Utilities.IsLoggedIn();
            }
        }

        public override void Start()
        {
            base.Start();
            // The load is not awaited, so Start returns while menu items are still fetching.
            // LoadMenuItemsAsync handles its own failures, and the message-count refresh below
            // runs alongside the load.
            LoadMenuItemsAsync().ConfigureAwait(false);
            if (IsLoggedIn)
                SharedInboxMessageCountHelper.RefreshMessageCountCommand.Execute(nameof(SlideOutMenuViewModel));
        }

        public async Task LoadMenuItemsAsync()
        {
            try
            {
                this.IsBusy = true;
                this.FetchMenuItemsStatus = LoadingStateType.Fetching;

                // ConfigureAwait(false) lets the rest of this method resume off the caller's
                // context. The MenuItems change, the callback and the event may therefore be
                // raised off the UI thread.
                var menuItems = await MenuManager.GetMenuItemsAsync(nameof(SlideOutMenuViewModel), nameof(LoadMenuItemsAsync)).ConfigureAwait(false);

                // A new collection replaces the old one, which raises a change for MenuItems
                // rather than per-item collection events.
                MenuItems = new ObservableCollection<MenuItemViewModel>(menuItems);

                // The callback and event run before QuicklinksLoaded is set. A handler that reads
                // the field during the first load therefore still sees false.
                LoadQuickLinks?.Invoke();
                QuicklinksLoadedEvent?.Invoke(this, EventArgs.Empty);

                QuicklinksLoaded = true;

                this.FetchMenuItemsStatus = LoadingStateType.CompletedSuccess;
            }
            catch (NotConnectedException)
            {
                this.FetchMenuItemsStatus = LoadingStateType.CompletedFailed;

                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                // Unlike the other failure paths, this one leaves FetchMenuItemsStatus at
                // Fetching.
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebException)
            {
                this.FetchMenuItemsStatus = LoadingStateType.CompletedFailed;

                PrirodexNotReachableModalPopup();
            }
            catch (Exception ex)
            {
                this.FetchMenuItemsStatus = LoadingStateType.CompletedFailed;

                ShowGenericErrorModalPopup(ex);
            }
            finally
            {
                // IsBusy is cleared whatever the outcome, including when the session-expired
                // command runs.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Defaults to an already completed task, so awaiting it closes nothing until the view
        /// assigns its own function.
        /// </summary>
        public Func<Task> CloseMenuBeforeNavigatingAsync { get; set; } = () => Task.FromResult(0);

        private IMvxCommand _inboxCommand;

        public IMvxCommand InboxCommand
        {
            get
            {
                // Created on first read and reused afterwards. The other commands below follow the
                // same pattern.
                return _inboxCommand ??
                       (_inboxCommand = new MvxCommand(NavigateToInbox));
            }
        }

        private void NavigateToInbox()
        {
            ShowViewModel<InboxViewModel>();
        }

        private IMvxCommand _callMeBackCommand;

        public IMvxCommand TalkToUsCommand
        {
            get
            {
                return _callMeBackCommand ??
                       (_callMeBackCommand = new MvxCommand(NavigateToTalkToUs));
            }
        }

        private void NavigateToTalkToUs()
        {
            // Passes an anonymous object whose key property selects which help entry to open.
            ShowViewModel<GetHelpDetailViewModel>(new { key = "Talk To Us" });
        }

        private IMvxCommand _changePasswordCommand;

        public IMvxCommand ChangePasswordCommand
        {
            get
            {
                return _changePasswordCommand ??
                        (_changePasswordCommand = new MvxCommand(NavigateToChangePassword));
            }
        }

        private void NavigateToChangePassword()
        {
            ShowViewModel<MyProfileAccountPasswordViewModel>();
        }

        private IMvxCommand _deregisterCommand;

        public IMvxCommand DeregisterCommand
        {
            get
            {
                return _deregisterCommand ??
                        (_deregisterCommand = new MvxCommand(() => ShowViewModel<DeregisterViewModel>()));
            }
        }

        private IMvxCommand _trackCommand;

        public IMvxCommand TrackCommand
        {
            get
            {
                return _trackCommand ??
                        (_trackCommand = new MvxCommand(NavigateToTrack));
            }
        }

        private void NavigateToTrack()
        {
            if (SettingsManager.IsLoggedIn())
                ShowViewModel<TrackViewModel>();
            else
                ShowViewModel<TrackSearchViewModel>();
        }

        private IMvxCommand _logAFaultCommand;

        public IMvxCommand LogAFaultCommand
        {
            get
            {
                return _logAFaultCommand ??
                       (_logAFaultCommand = new MvxCommand(NavigateToLogAFault));
            }
        }

        private void NavigateToLogAFault()
        {
            ShowViewModel<LogAFaultViewModel>();
        }

        private MvxAsyncCommand<MenuItemViewModel> _navigateCommand;

        public MvxAsyncCommand<MenuItemViewModel> NavigateCommand
        {
            get
            {
                return _navigateCommand ??
                       (_navigateCommand = new MvxAsyncCommand<MenuItemViewModel>(CheckWhereToNavigate));
            }
        }

        private async Task CheckWhereToNavigate(MenuItemViewModel menuItem)
        {
            // The menu is closed first only for a logged-out tap on "^topup" (any letter case) or
            // whenever the ONNET flag is set. In every other case navigation starts with the menu
            // still open.
            if (!Utilities.IsLoggedIn() && 
                menuItem.Value.Equals("^topup", StringComparison.OrdinalIgnoreCase))
                await CloseMenuBeforeNavigatingAsync();
            else if (SettingsManager.GetONNET())
                await CloseMenuBeforeNavigatingAsync();

            // Values are matched after lowercasing, so "^MyBill" reaches ShowLoginOrMyBill. Any
            // value not listed, whether a web address or an unknown "^" code, falls through to
            // ShowURL.
            switch (menuItem.Value.ToLower())
            {
                case "^topup":
                    ShowLoginOrTopUp();
                    break;
                case "^mybill":
                    ShowLoginOrMyBill();
                    break;
                case "^vouchers":
                    ShowLoginOrVouchers();
                    break;
                case "^coverage":
                    ShowCoverage();
                    break;
                case "^login":
                    ShowLogin();
                    break;
                case "^viewusage":
                    ShowLoginOrUsage();
                    break;
                case "^stores":
                    ShowStores();
                    break;
                case "^shop":
                    ShowShop();
                    break;
                case "^gethelp":
                    ShowGetHelp();
                    break;
                default:
                    ShowURL(menuItem.Title, menuItem.Value);
                    break;
            }
        }

        private void ShowLoginOrMyBill()
        {
            // The same three-way choice as the top-up and usage paths. A logged-out user without
            // ONNET goes to login on the Login tab. ONNET wins even when logged out. Only a
            // logged-in user without ONNET reaches the ordinary bill screen.
            if (!Utilities.IsLoggedIn() && !SettingsManager.GetONNET())
            {
                ShowViewModel<LoginViewModel>(CreateTabBarItemNameParameter(TabBarItemName.Login));
            }
            else if (SettingsManager.GetONNET())
            {
                ShowViewModel<MyBillProductWalletViewModel>(CreateTabBarItemNameParameter(TabBarItemName.ONNETBill));
            }
            else
            {
                ShowViewModel<MyBillViewModel>(CreateTabBarItemNameParameter(TabBarItemName.Bill));
            }
        }

        private void ShowLoginOrTopUp()
        {
            if (!Utilities.IsLoggedIn() && !SettingsManager.GetONNET())
            {
                ShowViewModel<LoginViewModel>(CreateTabBarItemNameParameter(TabBarItemName.Login));
            }
            else if (SettingsManager.GetONNET())
            {
                // The ONNET case uses the base navigation call with a ProductBaseNavigation object
                // instead of tab parameters.
                base.ShowViewModel<CommandCentreViewModel>(new ProductBaseNavigation());

            }
            else
            {
                ShowViewModel<TopupQuickLinkViewModel>();
            }
        }


        private void ShowGetHelp()
        {
            // Non-mobile devices open the help detail screen directly, while mobile devices open
            // GetHelpViewModel. Both land on the Help tab.
            if (!DeviceInfoService.IsMobile)
                ShowViewModel<GetHelpDetailViewModel>(CreateTabBarItemNameParameter(TabBarItemName.Help));
            else
                ShowViewModel<GetHelpViewModel>(CreateTabBarItemNameParameter(TabBarItemName.Help));
        }

        private void ShowShop()
        {
            // Shop, stores and coverage all open the shared web view with a fixed link and its
            // analytics title. They use back-style dismissal that just pops the page.
            ShowViewModel<GenericWebViewViewModel>(new
            {
                webViewLink = WebViewLink.Shop,
                goBack = GenericWebViewGoBack.JustPopMe,
                pageTitle = WebViewLink.Shop.ToAnalyticsTitle(),
                dismissalType = DismissalType.Back
            });
        }

        private void ShowStores()
        {
            ShowViewModel<GenericWebViewViewModel>(new
            {
                webViewLink = WebViewLink.FindAStore,
                goBack = GenericWebViewGoBack.JustPopMe,
                pageTitle = WebViewLink.FindAStore.ToAnalyticsTitle(),
                dismissalType = DismissalType.Back
            });
        }

        private void ShowCoverage()
        {
            ShowViewModel<GenericWebViewViewModel>(new
            {
                webViewLink = WebViewLink.CheckCoverage,
                goBack = GenericWebViewGoBack.JustPopMe,
                pageTitle = WebViewLink.CheckCoverage.ToAnalyticsTitle(),
                dismissalType = DismissalType.Back
            });
        }

        private void ShowLoginOrUsage()
        {
            if (!Utilities.IsLoggedIn() && !SettingsManager.GetONNET())
            {
                ShowViewModel<LoginViewModel>(CreateTabBarItemNameParameter(TabBarItemName.Login));
            }
            else if (SettingsManager.GetONNET())
            {
                ShowViewModel<PersonalDashboardContainerViewModel>(CreateTabBarItemNameParameter(TabBarItemName.ONNETProducts));
            }
            else
            {
                ShowViewModel<MyProductsViewModel>(CreateTabBarItemNameParameter(TabBarItemName.Products));
            }
        }

        private void ShowLoginOrVouchers()
        {
            // Only a logged-out user without ONNET is sent to login. Everyone else reaches voucher
            // redemption, and on non-mobile devices it also gets the redeem-voucher presentation
            // bundle.
            if (!Utilities.IsLoggedIn() && !SettingsManager.GetONNET())
            {
                ShowViewModel<LoginViewModel>(CreateTabBarItemNameParameter(TabBarItemName.Login));
            }
            else if (!DeviceInfoService.IsMobile)
                ShowViewModel<RedeemVoucherViewModel>(presentationBundle: CreateRedeemVoucherParameter());
            else
                ShowViewModel<RedeemVoucherViewModel>();
        }

        private void ShowLogin()
        {
            ShowViewModel<LoginViewModel>();
        }

        private void ShowURL(string pageTitle, string url)
        {
            // Only values not starting with "^" are opened as a custom URL in the web view, titled
            // with the menu item's Title. An unmatched code such as "^unknown" is only traced, and
            // nothing is shown.
            if (url.Substring(0, 1) != "^")
            {
                ShowViewModel<GenericWebViewViewModel>(new
                {
                    webViewLink = WebViewLink.CustomUrl,
                    goBack = GenericWebViewGoBack.JustPopMe,
                    pageTitle = pageTitle,
                    dismissalType = DismissalType.Back,
                    customUrl = url
                });
            }
            else
            {
                Mvx.Trace($"Quick link [{pageTitle}] value [{url}] is not a URL");
            }
        }
        /// <summary>
        /// For TabBarItemName.Bill this yields {"reference": "quicklinks", "TabBarItemName":
        /// "Bill"}. The second key is the enum type's name, taken via nameof.
        /// </summary>
        private Dictionary<string, string> CreateTabBarItemNameParameter(TabBarItemName tabBarItemName)
        {
            return new Dictionary<string, string> {
                { "reference", "quicklinks" },
                { nameof(TabBarItemName), tabBarItemName.ToString() }
            };


        }
        /// <summary>
        /// Sent as a presentation bundle rather than as view-model parameters. It carries the
        /// single entry nav:redVoc = 1.
        /// </summary>
        private MvxBundle CreateRedeemVoucherParameter()
        {
            return new MvxBundle(new Dictionary<string, string> {
                    {"nav:redVoc", "1"}
            });


        }
    }
}
