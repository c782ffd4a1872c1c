/*
 * Builds and drives a three-column command centre screen (top-up, subscription, manage) for one
 * product passed in through navigation. Start loads subscription details if needed, then
 * home-product status, the feasibility matrix and eligible bundles in parallel, and only then
 * builds the menu items, since the menu depends on all three. The loaded state sits in private
 * fields, and the chosen product's navigation object is enriched with serialized bundle JSON for
 * the screens it opens. An in-memory Akavache flag under "products:refreshbundles" tracks whether
 * bundles must be reloaded, and the ItemsLoaded event tells the view when the three collections
 * have been replaced.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using ZentaNo.Requests;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData;
using ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp;
using System.Reactive.Subjects;

// ReSharper disable once CheckNamespace
namespace ZentaNo.ViewModels
{
    /// <summary>
    /// View model behind the command centre; it decides which menu entries appear from the
    /// feasibility matrix and bundle data, and routes a tapped entry to the matching screen.
    /// </summary>
    public class CommandCentreViewModel : BaseViewModel
    {
        /// <summary>
        /// Navigation payload for the current product; it is forwarded to most target screens, so
        /// fields written here (bundle JSON, selected item type and name) reach them. Init must set
        /// it before Start runs, because Start reads it immediately.
        /// </summary>
        private ProductBaseNavigation _productDetail;
        /// <summary>
        /// Feature codes allowed for this product; stays null until GetFeasibilityMatrixAsync
        /// succeeds, and LoadCommandCentreMenuItems takes a reduced path while it is null.
        /// </summary>
        private List<FeasibilityMatrixItem> FeasibilityMatrix;
        /// <summary>
        /// True only when the logged-in user has a linked service with indicator F, FL or I; it
        /// adds the move-line entry to the manage column.
        /// </summary>
        private bool _hasHomeProducts;
        /// <summary>
        /// Mobile or look-alike bundles from the last successful load, one top-up entry each;
        /// starts empty so the menu builder can iterate it before any load.
        /// </summary>
        private List<GetEligibleBundlesResponse.BundleType> _eligibleBundles = new List<GetEligibleBundlesResponse.BundleType>();
        private List<QueryTransferableResourcesResponse> _queryTransferableResourcesResponses = new List<QueryTransferableResourcesResponse>();

        public override string GoogleAnalyticsTitle => "Command Centre";

        protected ICommandCentreManager CommandCentreManager { get; }

        protected IProductsManager ProductsManager { get; }

        protected IUserAccountManager UserAccountManager { get; }

        /// <summary>
        /// Set from outside; it changes login routing (proceed-to-login versus login), help and
        /// no-items navigation, and how the log-an-issue entry is treated in the manage column.
        /// </summary>
        public bool IsTablet { get; set; }

        /// <summary>
        /// Managers are stored here; the parameterless constructor below leaves them null, so any
        /// load path would fail on an instance built that way.
        /// </summary>
        public CommandCentreViewModel(ICommandCentreManager commandCentreManager,
            IProductsManager productsManager,
            IUserAccountManager userAccountManager)
        {
            CommandCentreManager = commandCentreManager;
            ProductsManager = productsManager;
            UserAccountManager = userAccountManager;
            Title = "Command Centre";
        }

        public CommandCentreViewModel()
        {
            Title = "Command Centre";
        }

        /// <summary>
        /// Copies the column index and keeps the navigation object; it has to run before Start,
        /// which dereferences _productDetail.
        /// </summary>
        public void Init(ProductBaseNavigation product)
        {
            Index = product.Index;
            _productDetail = product;
        }

        /// <summary>
        /// Runs the initial load. IsBusy stays true for the whole sequence, and load errors are
        /// handled inside each loader, so the menu is still built after a failure.
        /// </summary>
        public override async void Start()
        {
            base.Start();
            // Resets the refresh flag so RefreshBundlesCheckCommand does nothing until something
            // stores true under this key.
            IsBusy = true;

            // Load data
            await BlobCache.InMemory.InsertObject("products:refreshbundles", false);

            // Must finish before the parallel loads, because it replaces _productDetail with a new
            // object carrying the MSISDN as plan number, and those loads read PlanNumber and
            // ProductType.
            if (string.IsNullOrEmpty(_productDetail.PlanNumber))
                await LoadSubscriptionDetailsAsync();

            // The three loads write to separate fields and can run together; the menu is built
            // only after all three complete.
            await Task.WhenAll(CheckForHomeProducts(),
                GetFeasibilityMatrixAsync(),
                LoadProductBundlesAsync());

            LoadCommandCentreMenuItems();

            IsBusy = false;
        }

        #region Bindable Properties
        private CommandCentreColumn _index;
        /// <summary>
        /// The column the ChangeSelectedItem command acts on; Init sets it from the navigation
        /// payload.
        /// </summary>
        public CommandCentreColumn Index
        {
            get => _index;
            set { SetProperty(ref _index, value); }
        }

        private ObservableCollection<CommandCentreMenuItemViewModel> _topUpMenuItems;
        public ObservableCollection<CommandCentreMenuItemViewModel> TopUpMenuItems
        {
            get { return _topUpMenuItems; }
            set
            {
                SetProperty(ref _topUpMenuItems, value);
            }
        }

        private ObservableCollection<CommandCentreMenuItemViewModel> _subscriptionMenuItems;
        public ObservableCollection<CommandCentreMenuItemViewModel> SubscriptionMenuItems
        {
            get { return _subscriptionMenuItems; }
            set
            {
                SetProperty(ref _subscriptionMenuItems, value);
            }
        }

        private ObservableCollection<CommandCentreMenuItemViewModel> _manageMenuItems;
        public ObservableCollection<CommandCentreMenuItemViewModel> ManageMenuItems
        {
            get { return _manageMenuItems; }
            set
            {
                SetProperty(ref _manageMenuItems, value);
            }
        }

        /// <summary>
        /// True when the manage column holds exactly one entry and that entry's Value is
        /// "^loganissue"; on a tablet this swaps in a placeholder layout.
        /// </summary>
        public bool IsOnlyLogFault => ManageMenuItems?.Count == 1 && ManageMenuItems.SingleOrDefault(x=>x.Value =="^loganissue") != null;

        private int _fixedLineBundleCount;
        private int _fixedLineLookAlikeBundleCount;
        #endregion

        #region Delegate Actions
        /// <summary>
        /// Moves the selection in the current column to the item at index i, clearing every other
        /// item in that column first. The index is not range-checked, so it must point into the
        /// collection for the column named by Index.
        /// </summary>
        public IMvxCommand ChangeSelectedItem
        {
            get
            {
                return _changeSelectedItem
                       ?? (_changeSelectedItem =
                           new MvxCommand<int>(i =>
                           {
                               switch (Index)
                               {
                                   case CommandCentreColumn.TopUp:
                                       foreach (var item in TopUpMenuItems)
                                       {
                                           item.IsSelected = false;
                                       }
                                       TopUpMenuItems[i].IsSelected = true;
                                       break;
                                   case CommandCentreColumn.Subscription:
                                       foreach (var item in SubscriptionMenuItems)
                                       {
                                           item.IsSelected = false;
                                       }
                                       SubscriptionMenuItems[i].IsSelected = true;
                                       break;
                                   case CommandCentreColumn.Manage:
                                       // On a tablet, tapping the log-an-issue entry leaves the
                                       // manage selection unchanged; on a phone, and for any other
                                       // entry, selection moves normally.
                                       if (!IsTablet || ManageMenuItems[i].CommandCentreMenuItemType != CommandCentreMenuItemType.LogAnIssue)
                                       {
                                            foreach (var item in ManageMenuItems)
                                            {
                                                item.IsSelected = false;
                                            }
                                            ManageMenuItems[i].IsSelected = true; 
                                       }
                                       break;
                               }
                           }));
            }
        }
        private IMvxCommand _changeSelectedItem;

        /// <summary>
        /// Retry after a failure: reloads only the feasibility matrix and rebuilds the menu,
        /// reusing the bundles and home-product flag already held. The finally block clears IsBusy
        /// even if the rebuild throws.
        /// </summary>
        public IMvxAsyncCommand TryAgainCommand
        {
            get
            {
                return _tryAgainCommand
                       ?? (_tryAgainCommand =
                           new MvxAsyncCommand(async () =>
                           {
                               try
                               {
                                   IsBusy = true;

                                   await GetFeasibilityMatrixAsync();
                                   LoadCommandCentreMenuItems();
                               }
                               finally
                               {
                                   IsBusy = false;
                               }
                           }));
            }
        }
        private IMvxAsyncCommand _tryAgainCommand;


        /// <summary>
        /// Handles a tap on a menu entry: updates the selection highlight, writes the chosen item
        /// onto _productDetail, then opens the screen for the entry's type.
        /// </summary>
        public MvxCommand<CommandCentreMenuItemViewModel> NavigateCommand
        {
            get
            {
                return _navigateCommand
                       ?? (_navigateCommand =
                           new MvxCommand<CommandCentreMenuItemViewModel>(m =>
                           {
                               // Log-an-issue entries never become selected. For other entries,
                               // ColumnNumber 1, 2 or 3 matches the numbering used by
                               // LoadCommandCentreMenuItems, so the tapped item's own column is
                               // cleared.
                               if (m.CommandCentreMenuItemType != CommandCentreMenuItemType.LogAnIssue)
                               {
                                   switch (m.ColumnNumber)
                                   {
                                       case 1:
                                           foreach (var item in TopUpMenuItems)
                                           {
                                               item.IsSelected = false;
                                           }
                                           break;
                                       case 2:
                                           foreach (var item in SubscriptionMenuItems)
                                           {
                                               item.IsSelected = false;
                                           }
                                           break;
                                       case 3:
                                           foreach (var item in ManageMenuItems)
                                           {
                                               item.IsSelected = false;
                                           }
                                           break;
                                   }

                                   m.IsSelected = true;
                               }

                               // Stored before navigating so the target screen, which receives
                               // _productDetail, knows which entry opened it.
                               _productDetail.CommandCentreMenuItemType = m.CommandCentreMenuItemType;
                               _productDetail.ItemName = m.ItemName;
                               switch (m.CommandCentreMenuItemType)
                               {
                                   // Per-bundle top-up entries: the bundle list is read back from
                                   // the JSON written by LoadProductBundlesAsync and matched by
                                   // name. A bundle without products opens the data bundles
                                   // screen; one with products opens the SMS/MMS screen. Each
                                   // bundle with a matching name triggers its own navigation, so
                                   // two bundles sharing a name open two screens.
                                   case CommandCentreMenuItemType.CommandCentreType:
                                       foreach (var bundle in JsonConvert.DeserializeObject<List<GetEligibleBundlesResponse.BundleType>>(_productDetail.EligibleBundles)
                                           .Where(x => x.Name == m.ItemName))
                                       {
                                           if (!bundle.HasProducts)
                                           {
                                               ShowViewModel<GPRSBundlesViewModels>(_productDetail);
                                           }
                                           else
                                           {

                                               ShowViewModel<SmsMmsBundlesViewModel>(_productDetail);
                                           }
                                       }
                                       break;
                                   case CommandCentreMenuItemType.RedeemVoucher:
                                       ShowViewModel<RedeemVoucherViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.Airtime:
                                       ShowViewModel<GetAirtimeViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.Minutes:
                                       ShowViewModel<MinuteBundlesViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.DataBundles:
                                       ShowViewModel<GPRSBundlesViewModels>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.FreeMe:
                                       ShowViewModel<GPRSBundlesViewModels>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.LitBundles:
                                       ShowViewModel<GPRSBundlesViewModels>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.EmergencyTopUp:
                                       ShowViewModel<AdvanceTopUpViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.SMSMMSBundles:
                                       ShowViewModel<SmsMmsBundlesViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.ContentServices:
                                       ShowViewModel<ContentSubscriptionsOverviewViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.Upgrade:
                                       ShowViewModel<UpgradeViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.DeviceDetails:
                                       ShowViewModel<DeviceDetailsViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.ViewPUK:
                                       ShowViewModel<ViewPUKStep1ViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.BlacklistDeviceSIM:
                                       ShowViewModel<BlacklistDeviceSIMViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.ManageMultiSIM:
                                       ShowViewModel<ManageMultiSIMViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.InternationalRoaming:
                                       ShowViewModel<InternationalRoamingViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.SetYourSpendLimit:
                                       ShowViewModel<SetSpendLimitViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.TransferAirtime:
                                       ShowViewModel<TransferAirtimeViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.TransferData:
                                       ShowViewModel<TransferDataViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.transferdatastep1:
                                       ShowViewModel<TransferDataViewModelStep1>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.Help:
                                       // Help opens without the product payload; tablets get the
                                       // detail view directly, phones get the list.
                                       if (IsTablet)
                                       {
                                           ShowViewModel<GetHelpDetailViewModel>();
                                       }
                                       else
                                       {
                                           ShowViewModel<GetHelpViewModel>();
                                       }
                                       break;
                                   case CommandCentreMenuItemType.FixedLineBundles:
                                       ShowViewModel<FixedLineBundlesViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.FixedLineLookAlikeBundles:
                                       ShowViewModel<FixedLineLookAlikeBundlesViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.LetsHelpYouMove:
                                       ShowViewModel<MoveLineStep1ViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.LogAnIssue:
                                       ShowViewModel<LogAFaultViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.ProtectionOfYourMobileNumber:
                                       ShowViewModel<ProtectionOfYourMobileNumberViewModel>(_productDetail);
                                       break;
                                   case CommandCentreMenuItemType.Login:
                                       ShowViewModel<LoginViewModel>();
                                       break;
                                   // The placeholder entry only navigates on tablets; on a phone
                                   // the tap does nothing beyond updating the selection.
                                   case CommandCentreMenuItemType.NoCommandCentreItems:
                                       if (IsTablet)
                                           ShowViewModel<NoCommandCentreItemsViewModel>();
                                       break;
                                   case CommandCentreMenuItemType.ProceedToLogin:
                                       ShowViewModel<ProceedToLoginViewModel>();
                                       break;
                                   case CommandCentreMenuItemType.OutOfBundle:
                                       ShowViewModel<OutOfBundleViewModel>(_productDetail);
                                       break;
                                   // Any type without its own case falls through to the shared
                                   // not-implemented command.
                                   default:
                                       NotYetImplementedCommand.Execute();
                                       break;
                               }
                           }));
            }
        }
        private MvxCommand<CommandCentreMenuItemViewModel> _navigateCommand;

        /// <summary>
        /// Refresh the bundles after login/signup
        /// </summary>
        /// <returns>refresh command.</returns>
        public IMvxAsyncCommand RefreshBundlesCheckCommand
        {
            get
            {
                // Created once and cached in the backing field, like the other commands here.
                return _refreshBundlesCheckCommand
                       ?? (_refreshBundlesCheckCommand = new MvxAsyncCommand(async () =>
                       {
                           // An absent key counts as true, so bundles reload either when something
                           // has set the flag to true or when the entry is missing from the
                           // in-memory cache; a stored false skips the work.
                           var val = await BlobCache.InMemory.GetOrFetchObject("products:refreshbundles",
                                                   () => Task.FromResult(true));

                           // Unlike Start, this path does not reload the feasibility matrix or
                           // home-product flag; only the bundles and the menu built from them are
                           // refreshed.
                           if (val)
                           {
                           //refresh my bundles
                           IsBusy = true;

                               await LoadProductBundlesAsync();
                               LoadCommandCentreMenuItems();

                               IsBusy = false;
                           }
                       }));
            }
        }
        private IMvxAsyncCommand _refreshBundlesCheckCommand;
        #endregion

        #region Events
        /// <summary>
        /// Raised at the end of each menu build, after all three collections have been replaced.
        /// </summary>
        public event EventHandler ItemsLoaded;
        #endregion

        #region Public Methods
        /// <summary>
        /// Collects every entry in a single list tagged with a column number (1 top-up, 2
        /// subscription, 3 manage), removes some entries for products without an id, splits the
        /// list into the three bound collections and fills any empty column with a placeholder.
        /// Each call builds new collections instead of editing the old ones, so earlier selection
        /// state is lost.
        /// </summary>
        public void LoadCommandCentreMenuItems()
        {
            var items = new List<CommandCentreMenuItemViewModel>();
            // True when the user is not logged in but the on-net setting is on. Entries that need
            // an account then route to login: for example, Upgrade gets "^proceedtologin" on a
            // tablet and "^login" on a phone instead of "^upgrade".
            var isLoggedOnNet = !Utilities.IsLoggedIn() && SettingsManager.GetONNET();

            // A null matrix means the matrix load failed or has not run; in that case only Device
            // Details (for mobile) and the home-product entry can appear.
            if (FeasibilityMatrix != null)
            {
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_MobileTopup))
                {
                    // Each eligible bundle becomes its own top-up entry whose Value is the bundle
                    // description rather than a caret-prefixed code; NavigateCommand opens these
                    // through the bundle-name match in its CommandCentreType case.
                    foreach (var bundle in _eligibleBundles)
                    {
                        items.Add(new CommandCentreMenuItemViewModel
                        {
                            ItemName = bundle.Name,
                            ColumnNumber = 1,
                            Value = bundle.Description,
                            ImageName = "icon_topup_data",
                            Description = bundle.MoreInfoText
                        });
                    }
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_EmergencyTopUp))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Emergency Top Up",
                        ColumnNumber = 1,
                        Value = "^emergencytopup",
                        ImageName = "icon_subscription_device_details",
                        Description = "Get emergency airtime or data from your mobile device."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_IspTopup))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "ISP Bundles",
                        ColumnNumber = 1,
                        Value = "^fixedlinebundles",
                        ImageName = "icon_topup_data",
                        Description = "Purchase of ISP data bundles if applicable to your ISP account."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_FLLATopup))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Fixed Line Look Alike Bundles",
                        ColumnNumber = 1,
                        Value = "^fixedlinelookalikebundles",
                        ImageName = "icon_topup_data",
                        Description = "Purchase of Fixed Line Look Alike data bundles if applicable to your Fixed Line Look Alike account."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_RedeemVoucher))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Redeem Voucher",
                        ColumnNumber = 1,
                        Value = "^redeemvoucher",
                        ImageName = "icon_topup_voucher",
                        Description = "Redeem airtime and data  vouchers."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_SubscriptionContentServices))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Content Services",
                        ColumnNumber = 2,
                        Value = isLoggedOnNet ? IsTablet ? "^proceedtologin" : "^login" : "^contentservices",
                        ImageName = "icon_subscription_content_services",
                        Description = "Let's have a look at how you have been using your Prirodex airtime and account!"
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.Prod_UpgradeCheck))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Upgrade",
                        ColumnNumber = 2,
                        Value = isLoggedOnNet ? IsTablet ? "^proceedtologin" : "^login" : "^upgrade",
                        ImageName = "icon_subscription_upgrade",
                        Description = ""
                    });
                }
                // Device Details depends only on the product type, not on any matrix flag, but
                // inside this branch it still needs a loaded matrix.
                if (_productDetail.ProductType == ProductType.Mobile)
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Device Details",
                        ColumnNumber = 2,
                        Value = isLoggedOnNet ? IsTablet ? "^proceedtologin" : "^login" : "^devicedetails",
                        ImageName = "icon_subscription_device_details",
                        Description = ""
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_SpendLimit))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Set Your Spend Limit",
                        ColumnNumber = 3,
                        Value = isLoggedOnNet ? IsTablet ? "^proceedtologin" : "^login" : "^setyourspendlimit",
                        ImageName = "icon_manage_spend_limit",
                        Description = "Having problems making calls, sending SMS's or using data? Simply increase your spend limit!"
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_TransferAirtime))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Transfer Airtime",
                        ColumnNumber = 3,
                        Value = "^transferairtime",
                        ImageName = "icon_manage_transfer_airtime",
                        Description = "Because sharing is caring! Please choose from the options below."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_TransferData))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Transfer Data Bundles",
                        ColumnNumber = 3,
                        Value = "^transferdatastep1",
                        ImageName = "icon_manage_transfer_data",
                        Description = "Because sharing is caring! Please choose from the options below."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_Puk))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "View PUK",
                        ColumnNumber = 3,
                        Value = isLoggedOnNet ? IsTablet ? "^proceedtologin" : "^login" : "^viewpuk",
                        ImageName = "icon_manage_puk",
                        Description = "Accidentally locked your SIM card? Use this code to get yourself connected again."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_BlacklistSim))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Blacklist Device",
                        ColumnNumber = 3,
                        Value = isLoggedOnNet ? IsTablet ? "^proceedtologin" : "^login" : "^blacklistdevicesim",
                        ImageName = "icon_manage_blacklist",
                        Description = "Unfortunately life happens! Simply blacklist your device to prevent it from being used again."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_MultiSim))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Manage Multi-SIM",
                        ColumnNumber = 3,
                        Value = "^managemultisim",
                        ImageName = "icon_manage_multisim",
                        Description = "Conveniently share your data bundles, voice minutes, SMS bundles and spend limit from a primary contract SIM card with up to four additional SIM cards."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_InternationalRoaming))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "International Roaming",
                        ColumnNumber = 3,
                        Value = "^internationalroaming",
                        ImageName = "icon_manage_int_roaming",
                        Description = "With Prirodex you'll never be out of touch, no matter where you go!"
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_OutOfBundle))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Out 0f Bundle Redirect Settings",
                        ColumnNumber = 3,
                        Value = isLoggedOnNet ? IsTablet ? "^proceedtologin" : "^login" : "^outofbundle",
                        ImageName = "icon_oob",
                        Description = "When your data bundle run out, you will either be redirected to a page giving you options to purchase new bundles, or you will automatically continue browsing, whilst being charged at OOB rates."
                    });
                }
                if (FeasibilityMatrix.Contains(FeasibilityMatrixItem.CC_LogaFault))
                {
                    items.Add(new CommandCentreMenuItemViewModel
                    {
                        ItemName = "Log a Fault",
                        ColumnNumber = 3,
                        Value = "^loganissue",
                        ImageName = "icon_manage_log_issue",
                        Description = "Landline or internet connection giving you problems?"
                    });
                }
            }
            else if (_productDetail.ProductType == ProductType.Mobile)
            {
                // Fallback when the matrix is missing, so mobile users still see Device Details.
                items.Add(new CommandCentreMenuItemViewModel
                {
                    ItemName = "Device Details",
                    ColumnNumber = 2,
                    Value = isLoggedOnNet ? IsTablet ? "^proceedtologin" : "^login" : "^devicedetails",
                    ImageName = "icon_subscription_device_details",
                    Description = ""
                });
            }
            // Added whether or not the matrix loaded, because it depends only on the
            // linked-services check.
            if (_hasHomeProducts)
            {
                items.Add(new CommandCentreMenuItemViewModel
                {
                    ItemName = "Let's Help You Move",
                    ColumnNumber = 3,
                    Value = "^letshelpyoumove",
                    ImageName = "icon_manage_move_line",
                    Description = ""
                });
            }
            // Checked separately from the main block, so its null guard is repeated here.
            if (FeasibilityMatrix != null && FeasibilityMatrix.Contains(FeasibilityMatrixItem.Profile_ManageSecurity))
            {
                items.Add(new CommandCentreMenuItemViewModel
                {
                    ItemName = "Protect Your Mobile Number",
                    ColumnNumber = 3,
                    Value = "^protectionofyourmobilenumber",
                    ImageName = "icon_manage_protect_number",
                    Description = "Protect yourself against unauthorised transactions."
                });
            }

            // Without a product id, such as after LoadSubscriptionDetailsAsync built a fresh
            // payload, the first entry with each of these names is removed; with duplicate names,
            // later copies would remain.
            if (_productDetail.ProductId == null)
            {
                if (items.Any(x => x.ItemName == "Upgrade"))
                {
                    items.Remove(items.FirstOrDefault(x => x.ItemName == "Upgrade"));
                }
                if (items.Any(x => x.ItemName == "subscriptiondetails"))
                {
                    items.Remove(items.FirstOrDefault(x => x.ItemName == "subscriptiondetails"));
                }
                if (items.Any(x => x.ItemName == "Content Services"))
                {
                    items.Remove(items.FirstOrDefault(x => x.ItemName == "Content Services"));
                }
            }

            // Each Where keeps the order in which entries were added above, so display order
            // follows the order of the checks.
            TopUpMenuItems = new ObservableCollection<CommandCentreMenuItemViewModel>(items.Where(x => x.ColumnNumber == 1));
            SubscriptionMenuItems = new ObservableCollection<CommandCentreMenuItemViewModel>(items.Where(x => x.ColumnNumber == 2));
            ManageMenuItems = new ObservableCollection<CommandCentreMenuItemViewModel>(items.Where(x => x.ColumnNumber == 3));

            // An empty column gets a placeholder entry whose "^nocommandcentreitems" value routes
            // to the no-items screen on tablets.
            if (TopUpMenuItems.Count == 0)
            {
                TopUpMenuItems.Add(new CommandCentreMenuItemViewModel
                {
                    ItemName = "We are unable to load your info at this point",
                    ColumnNumber = 1,
                    Value = "^nocommandcentreitems",
                    ImageName = "error_bot_404"
                });
            }
            if (SubscriptionMenuItems.Count == 0)
            {
                SubscriptionMenuItems.Add(new CommandCentreMenuItemViewModel
                {
                    ItemName = "We are unable to load your info at this point",
                    ColumnNumber = 2,
                    Value = "^nocommandcentreitems",
                    ImageName = "error_bot_404"
                });
            }
            // On a tablet, a manage column holding only "Log a Fault" also gets the placeholder.
            // The sort by Value descending then puts "^nocommandcentreitems" before "^loganissue"
            // because 'n' sorts after 'l'; for an otherwise empty column it just reorders one
            // item.
            if (ManageMenuItems.Count == 0 || (IsOnlyLogFault && IsTablet))
            {
                ManageMenuItems.Add(new CommandCentreMenuItemViewModel
                {
                    ItemName = "We are unable to load your info at this point",
                    ColumnNumber = 3,
                    Value = "^nocommandcentreitems",
                    ImageName = "error_bot_404"
                });
                // Replacing the collection, rather than sorting in place, raises the property
                // change so the view rebinds.
                ManageMenuItems = new ObservableCollection<CommandCentreMenuItemViewModel>(ManageMenuItems.OrderByDescending(x => x.Value));
            }

            // Raised only after all three property setters have run, so handlers see the complete
            // menu.
            ItemsLoaded?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sets _hasHomeProducts from the user's linked services. Signed-out users skip the service
        /// call and always get false. Errors from the call are not caught here, so they propagate
        /// out of Start's WhenAll.
        /// </summary>
        private async Task CheckForHomeProducts()
        {
            if (Utilities.IsLoggedIn())
            {
                var linkedItems = await UserAccountManager.GetAssociatedServicesAsync("CommandCentreViewModel", "CheckForHomeProducts");

                if (linkedItems.Count(x => x.ProductTypeIndicator == "F" ||
                                    x.ProductTypeIndicator == "FL" ||
                                    x.ProductTypeIndicator == "I") > 0)
                {
                    _hasHomeProducts = true;
                }
                else
                {
                    _hasHomeProducts = false;
                }
            }
            else
            {
                _hasHomeProducts = false;
            }
        }

        /// <summary>
        /// Loads bundles by product type. ISP products produce serialized drop-down models in
        /// FixedLineBundles; mobile and look-alike products produce the eligible bundle list and
        /// its JSON in EligibleBundles. Other types load nothing. Each exception type shows its own
        /// popup and is not rethrown, so the caller continues with whatever was already held.
        /// </summary>
        private async Task LoadProductBundlesAsync()
        {
            try
            {
                // Load ISP bundles
                if (_productDetail.ProductType == ProductType.ISP)
                {
                    var product = await ProductsManager.GetProductAsync(_productDetail.ProductId, "CommandCentreViewModel");

                    if (product != null)
                    {
                        // Looks up the access user name under either attribute spelling, ignoring
                        // case; if neither is present the value is null and is still passed to the
                        // eligibility call.
                        var accessUserName = product.FlexibleAttributes
                            .FirstOrDefault(a => string.Equals(a.Name, "Access User Name", StringComparison.OrdinalIgnoreCase) || string.Equals(a.Name, "Access_User_Name", StringComparison.OrdinalIgnoreCase))
                            ?.Value;

                        // Eligibility is checked at the device's current time. If the product is
                        // not eligible, no ISP bundle JSON is written and the previous value is
                        // left on _productDetail.
                        var ispEligibility = (await ProductsManager.GetISPRechargeEligibilityAsync(accessUserName,DateTime.Now, "CommandCentreViewModel")).RechargeEligibility;
                        if (ispEligibility.EligibleForRecharge)
                        {
                            var bundleTypes = new ObservableCollection<BundleTypeDropDownModel>();
                            foreach (var x in ispEligibility.Bundles)
                            {
                                // Ids follow insertion order within this build, so the first
                                // bundle type gets 0, the next 1, and so on.
                                var bundle = new BundleTypeDropDownModel
                                {
                                    Id = bundleTypes.Count,
                                    Title = x.BundleType,
                                    Bundles = new List<BundleDropDownModel>()
                                };

                                foreach (var item in x.Bundles)
                                {
                                    // Only bundles whose validity window strictly contains the
                                    // current time are kept, and their Ids count only kept items:
                                    // with three bundles where the middle one has expired, the
                                    // kept ones get Ids 0 and 1. A type with no valid bundles is
                                    // still added with an empty list.
                                    if (DateTime.Now > item.ValidityStartDate && DateTime.Now < item.ValidityEndDate)
                                    {

                                        // The price divides the cent amount by 100 to express it
                                        // in whole currency units.
                                        bundle.Bundles.Add(new BundleDropDownModel
                                        {
                                            Id = bundle.Bundles.Count,
                                            BundleName = item.Description,
                                            BundleType = bundle.Title,
                                            Price = item.PriceInCents / 100,
                                            SpCode = item.Code
                                        });
                                    }
                                }

                                bundleTypes.Add(bundle);
                            }

                            _fixedLineBundleCount = bundleTypes.Count;
                            // The target bundle screen reads this JSON from _productDetail,
                            // together with the access user name set on the next line.
                            _productDetail.FixedLineBundles = JsonConvert.SerializeObject(bundleTypes);
                            _productDetail.IspAccessUsername = accessUserName;
                        }
                    }
                }
                // Load FLLA and Mobile bundles
                else if (_productDetail.ProductType == ProductType.Mobile ||
                         _productDetail.ProductType == ProductType.FixedLineLookALike)
                {
                    var prod = await ProductsManager.GetEligibleBundlesAsync(_productDetail.PlanNumber, "CommandCentreViewModel");
                    _eligibleBundles = prod;
                    // NavigateCommand deserializes this JSON when a per-bundle entry is tapped, so
                    // it must stay in step with _eligibleBundles.
                    _productDetail.EligibleBundles = JsonConvert.SerializeObject(_eligibleBundles);
                }

                // Reached only when no exception was thrown, so a failed load leaves the flag as
                // it was.
                await BlobCache.InMemory.InsertObject("products:refreshbundles", false);
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
        }

        /// <summary>
        /// Used when the navigation payload has no plan number: builds a new mobile payload from
        /// the stored MSISDN and the subscription's names. On success every other field of the
        /// original payload, including ProductId, is dropped; on failure the original payload stays
        /// in place with its empty plan number.
        /// </summary>
        private async Task LoadSubscriptionDetailsAsync()
        {
            try
            {
                var msisdn = SettingsManager.GetMSISDN();
                var subscriptionDetails = await ProductsManager.GetSubscriptionDetailsAsync(msisdn, "CommandCentreViewModel");
                _productDetail = new ProductBaseNavigation
                {
                    PlanName = subscriptionDetails.Payload.ProductName,
                    PlanNumber = msisdn,
                    FriendlyName = subscriptionDetails.Payload.Name,
                    ProductType = ProductType.Mobile
                };
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
        }

        /// <summary>
        /// Asks the products manager for the matrix, then reads it from the in-memory cache under
        /// the feasibility-matrix key rather than from the call's return value, so the result
        /// depends on that cache entry being present after the call. Failures leave
        /// FeasibilityMatrix unchanged and show the matching popup.
        /// </summary>
        private async Task GetFeasibilityMatrixAsync()
        {
            try
            {
                await ProductsManager.GetFeasibilityMatrixAsync(_productDetail.PlanNumber,
                    _productDetail.ProductType,
                    _productDetail.PlanType,
                    "CommandCenterViewModel");

                // If the cache entry is missing, Akavache's GetObject faults and the generic
                // handler below shows the error popup.
                FeasibilityMatrix = await Akavache.BlobCache.InMemory.GetObject<List<FeasibilityMatrixItem>>(Constants.CacheConstants.FeasibilityMatrix);

            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
        }

        #endregion
    }
}
