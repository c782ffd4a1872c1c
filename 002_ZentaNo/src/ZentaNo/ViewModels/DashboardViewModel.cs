/*
 * Runs the home dashboard: it works out which product to show, loads that product's free-resource
 * balances, usage history and bill or wallet rows through the injected managers, and turns them
 * into chart models, bill items and flags for the view. Init follows either an ONNET path or an
 * account path, and either can end by assigning SelectedProduct, whose setter starts a background
 * task that loads product details and bill details together. LoadProductDetails needs
 * LoadFreeResourcesAsync to finish before LoadUsageHistoryDetailAsync, because the history is
 * attached to the three resource-model fields, which are then serialized into the child data,
 * voice and SMS view models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ZentaNo.Enumerations;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using BundleModel = ZentaNo.Models.BundleModel;
using PlanType = ZentaNo.Enumerations.PlanType;

namespace ZentaNo.ViewModels
{
    /// <summary>
    /// Inherits SettingsManager, Title, IsBusy, ShowViewModel, the popup helpers and
    /// LoginSessionExpiredCommand from BaseViewModel; every load in this class reports progress
    /// through IsBusy and reports failure either through those popups or through ProductErrorMsg.
    /// </summary>
    public class DashboardViewModel : BaseViewModel
    {
        /// <summary>
        /// The products manager serves the subscription, product-list, free-resource and
        /// internet-usage calls, and the billing manager serves the balance, bill, usage-history
        /// and financial-summary calls. Both are set once in the constructor and never replaced.
        /// </summary>
        protected IProductsManager ProductsManager { get; }
        protected IUserAccountManager UserAccountManager { get; }
        protected IDataSizeFormatter DataSizeFormatter { get; }
        protected IBillingManager BillingManager { get; }

        /// <summary>
        /// Only stores the dependencies. No data is fetched until Init is awaited, so every bound
        /// property keeps its field default until then.
        /// </summary>
        public DashboardViewModel(
            IProductsManager productsManager,
            IUserAccountManager userAccountManager,
            IDataSizeFormatter dataSizeFormatter,
            IBillingManager billingManager)
        {
            ProductsManager = productsManager;
            UserAccountManager = userAccountManager;
            DataSizeFormatter = dataSizeFormatter;
            BillingManager = billingManager;
        }

        /// <summary>
        /// True whenever ProductErrorMsg is null or empty, so the pager hides as soon as any error
        /// text is set. The return type is nullable, but this expression always yields true or
        /// false.
        /// </summary>
        public bool? ShowPager => string.IsNullOrEmpty(ProductErrorMsg);

        /// <summary>
        /// Re-raises ShowPager each time the busy state changes. ShowPager itself reads only
        /// ProductErrorMsg, so this gives bindings an extra chance to re-read it around every load.
        /// </summary>
        public override bool IsBusy
        {
            get => base.IsBusy;
            set
            {
                base.IsBusy = value;
                RaisePropertyChanged(() => ShowPager);
            }
        }

        /// <summary>
        /// Screen name that the base class reports for analytics.
        /// </summary>
        public override string GoogleAnalyticsTitle => "Dashboard";

        /// <summary>
        /// Cache of the customer's bills, filled only by LoadBillAsync. PayNowCommand and
        /// NavigateToBilling pick the bill whose BanNumber matches PrimaryProduct. It stays null on
        /// the ONNET and prepaid paths, because those never call LoadBillAsync.
        /// </summary>
        private List<MyBillItemViewModel> _bills;
        /// <summary>
        /// The connection and web-service error popups below appear only while this public flag is
        /// true. It starts false and nothing in this class changes it, so those failures stay
        /// silent until something outside sets it.
        /// </summary>
        public bool InForeGround = false;

        /// <summary>
        /// Holds one entry per service (voice, data, SMS) that has at least one bundle.
        /// LoadProductDetails replaces the list and rebuilds it on every product load.
        /// </summary>
        private List<ProgressChartModel> _chartModel;

        public List<ProgressChartModel> ChartModel
        {
            get => _chartModel;
            set => SetProperty(ref _chartModel, value);
        }

        /// <summary>
        /// False while LoadProductDetails is rebuilding the charts, and true once ChartModel and
        /// the child view models are ready.
        /// </summary>
        private bool _productDataLoaded;

        /// <summary>
        /// Read from settings on every access and never cached, so the ONNET and account branches
        /// follow the current setting each time they run.
        /// </summary>
        public bool IsOnnet
        {
            get => SettingsManager.GetONNET();
        }
        /// <summary>
        /// Both events are raised with null EventArgs once a load finishes, whether it succeeded or
        /// failed, so the view can re-lay out the charts and the bill area.
        /// </summary>
        public event EventHandler ProductLoadedEvent;
        public event EventHandler LayoutBillEvent;

        public bool ProductDataLoaded
        {
            get => _productDataLoaded;
            set => SetProperty(ref _productDataLoaded, value);
        }

        /// <summary>
        /// The "MMM. yyyy" pattern gives the abbreviated month name from the current culture, a
        /// literal dot, a space and the four-digit year, all taken from the device clock.
        /// </summary>
        public string CurrentMonth
        {
            get
            {
                return DateTime.Now.ToString("MMM. yyyy");
            }
        }

        /// <summary>
        /// Scratch list that the wallet and bill loaders both add to. LoadBillDetailsAsync copies
        /// it into BillItems only after both loaders have finished, so the view sees a single
        /// collection replacement instead of rows arriving one at a time.
        /// </summary>
        private List<DashboardBillItem> _tempBillItems;
        private ObservableCollection<DashboardBillItem> _billItems = new ObservableCollection<DashboardBillItem>();

        public ObservableCollection<DashboardBillItem> BillItems
        {
            get => _billItems;
            set => SetProperty(ref _billItems, value);
        }

        private string _snackBarMsg = "";

        public string SnackBarMsg
        {
            get => _snackBarMsg;
            set => SetProperty(ref _snackBarMsg, value);
        }

        private bool _displaySnackBar;

        public bool DisplaySnackBar
        {
            get => _displaySnackBar;
            set => SetProperty(ref _displaySnackBar, value);
        }

        private bool _hideDetailedBillButton;

        /// <summary>
        /// Bound flag backed by _hideDetailedBillButton. Nothing in this class assigns it, so it
        /// stays false unless something outside sets it.
        /// </summary>
        public bool HidePrepaidBillButton
        {
            get => _hideDetailedBillButton;
            set => SetProperty(ref _hideDetailedBillButton, value);
        }

        private List<MyProductItemViewModel> _products;

        public List<MyProductItemViewModel> Products
        {
            get => _products;
            // Each assignment rebuilds ProductsDDList from scratch, even when SetProperty reports
            // no change. Ids are positions counted from 0 and Tag holds the phone number, which
            // the SelectedProduct setter later uses to find the product again. For example, two
            // products yield dropdown items with Id 0 and Id 1.
            set
            {
                SetProperty(ref _products, value);
                // Replacing the whole collection discards the old dropdown items, but
                // SelectedProduct keeps whatever item it held before.
                ProductsDDList = new ObservableCollection<DropDownItem>();
                int id = 0;
                foreach (var product in _products)
                {
                    var newItem = new DropDownItem()
                    {
                        Id = id++,
                        Title = product.FriendlyName,
                        Tag = product.PhoneNumber
                    };
                    ProductsDDList.Add(newItem);
                }
            }
        }

        private DropDownItem _selectedProduct;
        public DropDownItem SelectedProduct
        {
            get => _selectedProduct;
            // This setter is the real trigger for loading a product. It acts only when SetProperty
            // reports a change, so re-selecting the same item does nothing. The product is found
            // by matching the item's Tag to PhoneNumber. If nothing matches, the view flags are
            // still flipped but no load starts.
            set
            {
                if (SetProperty(ref _selectedProduct, value))
                {
                    ShowNoProductSelectedView = false;
                    PrimaryProductSelected = true;
                    PrimaryProduct = Products.FirstOrDefault(p => p.PhoneNumber == value.Tag);
                    if (PrimaryProduct != null)
                    {
                        NoSelectedProductText = "";
                        Title = SelectedProduct.Title;
                        // Only non-ONNET users have their choice saved as the favourite, which
                        // LoadPrimaryProduct reads back on the next Init.
                        if (!IsOnnet)
                        {
                            SettingsManager.SetFavoriteProduct(PrimaryProduct?.PhoneNumber);
                        }
                        // Clears the previous error before reloading. Through the ProductErrorMsg
                        // setter this also re-raises ShowPager.
                        ProductErrorMsg = string.Empty;
                        // Fire-and-forget: the setter returns at once and this task owns IsBusy
                        // until its finally block clears it. This is why Init's account-path
                        // finally leaves IsBusy alone once a product has been selected.
                        Task.Run(async () =>
                        {
                            try
                            {
                                IsBusy = true;
                                ShowProductErrorBuyButton = false;
                                // Product details and bill details load concurrently. Awaiting
                                // WhenAll rethrows the first failure, and the catches below sort
                                // it by type.
                                await Task.WhenAll(
                                    LoadProductDetails(),
                                    LoadBillDetailsAsync());
                            }
                            catch (NotConnectedException ex)
                            {
                                // A connectivity failure raises a popup only in the foreground;
                                // otherwise it is dropped.
                                if (InForeGround)
                                {
                                    ShowNotConnectedModalPopup();
                                }
                            }
                            catch (NotLoggedInException ex)
                            {
                                // An expired session is routed to the shared session-expired
                                // command instead of a popup.
                                LoginSessionExpiredCommand.Execute();
                            }
                            catch (WebServiceException ex)
                            {
                                if (InForeGround)
                                {
                                    // Web-service failures pass the exception to the popup helper,
                                    // but only while the screen is in the foreground.
                                    ShowWebServiceErrorModalPopup(ex);
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                            finally
                            {
                                // These run in finally so the view re-lays out even after a
                                // failure, and IsBusy is cleared last.
                                ProductLoadedEvent?.Invoke(this, null);
                                LayoutBillEvent?.Invoke(this, null);
                                IsBusy = false;
                            }
                        });
                    }
                }
            }
        }

        private ObservableCollection<DropDownItem> _productsDDList;
        public ObservableCollection<DropDownItem> ProductsDDList
        {
            get => _productsDDList;
            set => SetProperty(ref _productsDDList, value);
        }

        private MyProductItemViewModel _primaryProduct;
        public MyProductItemViewModel PrimaryProduct
        {
            get => _primaryProduct;
            set => SetProperty(ref _primaryProduct, value);
        }


        /// <summary>
        /// An empty string means there is no error. The setter also re-raises ShowPager, so the
        /// pager visibility follows every change.
        /// </summary>
        private string _productErrorMsg = "";
        public string ProductErrorMsg
        {
            get => _productErrorMsg;
            set
            {
                SetProperty(ref _productErrorMsg, value);
                RaisePropertyChanged(() => ShowPager);
            }
        }

        private bool _showProductErrorBuyButton;

        /// <summary>
        /// When true, the view offers a buy action alongside the error text. LoadFreeResourcesAsync
        /// sets it when a product has no bundles, and the error paths clear it.
        /// </summary>
        public bool ShowProductErrorBuyButton
        {
            get => _showProductErrorBuyButton;
            set => SetProperty(ref _showProductErrorBuyButton, value);
        }

        private bool _showBillButtons;
        /// <summary>
        /// Controls the bill action buttons. LoadBillWalletsAsync clears it and LoadBillAsync sets
        /// it only when a bill matches the product's BanNumber.
        /// </summary>
        public bool ShowBillButtons
        {
            get => _showBillButtons;
            set => SetProperty(ref _showBillButtons, value);
        }

        private string _noSelectedProductText;
        public string NoSelectedProductText
        {
            get => _noSelectedProductText;
            set => SetProperty(ref _noSelectedProductText, value);
        }

        private bool _showNoProductSelectedView;
        /// <summary>
        /// Turned on by LoadPrimaryProduct when no favourite could be matched, and turned off again
        /// by the SelectedProduct setter once the user picks an item.
        /// </summary>
        public bool ShowNoProductSelectedView
        {
            get => _showNoProductSelectedView;
            set => SetProperty(ref _showNoProductSelectedView, value);
        }

        private bool _primaryProductSelected;
        public bool PrimaryProductSelected
        {
            get => _primaryProductSelected;
            set => SetProperty(ref _primaryProductSelected, value);
        }

        /// <summary>
        /// The null-conditional chain turns a missing settings manager or profile into an empty
        /// name, which gives "Hey  , welcome..." with two spaces.
        /// </summary>
        public string PrimaryProductBodyText => "Hey " + SettingsManager?.GetProfile()?.FirstName + " , welcome to your dashboard. Please choose your favourite product that you would like to see every time you open the app.";
        /// <summary>
        /// ONNET users get no name, so the text reads "Hi. By logging in..."; other users get "Hi",
        /// a space and their first name.
        /// </summary>
        public string LoginMsg => "Hi" + (IsOnnet ? "" : " " + SettingsManager?.GetProfile()?.FirstName) + ". By logging in, you can view balances and top up all of your Accounts and Products.";
/// <summary>
/// Child view models created by LoadProductDetails from serialized parameters. They are set to null
/// at the start of each load and reassigned before the charts read them.
/// </summary>
public PersonalDashboardVoiceViewModel VoiceVM { get; private set; }
public PersonalDashboardDataViewModel DataVM { get; private set; }
public PersonalDashboardSmsViewModel SmsVM { get; private set; }
/// <summary>
/// Per-service totals and bundles. LoadFreeResourcesAsync fills them, LoadUsageHistoryDetailAsync
/// attaches UsageHistory to them, and LoadProductDetails then serializes them into the child view
/// models. Each product load starts again from fresh instances.
/// </summary>
private BaseResourceModel _voiceResourcesModel = new BaseResourceModel();
        private BaseResourceModel _dataResourcesModel = new BaseResourceModel();
        private BaseResourceModel _smsResourcesModel = new BaseResourceModel();

        /// <summary>
        /// Entry point for the screen. It sets the greeting text, then loads either the single
        /// ONNET product or the user's account products, and handles failures the same way the
        /// SelectedProduct setter does.
        /// </summary>
        public async Task Init()
        {
            // Uses the greeting without a name when the profile, or its first name, is missing or
            // empty.
            NoSelectedProductText = string.IsNullOrEmpty(SettingsManager?.GetProfile()?.FirstName)
                ? "Hey, welcome to your dashboard. Please choose your favorite product that you would like to see every time you open the app."
                : "Hey " + SettingsManager?.GetProfile()?.FirstName + ", welcome to your dashboard. Please choose your favorite product that you would like to see every time you open the app.";

            // ONNET path: the product comes from the stored MSISDN, not from the user's account.
            if (IsOnnet)
            {
                Title = "Dashboard";
                try
                {
                    IsBusy = true;
                    // The notice appears only while the stored setting allows it.
                    // CloseSnackBarCommand turns that setting off, so later visits skip the
                    // notice.
                    if (SettingsManager.GetShowDashboardNotification())
                    {
                        SnackBarMsg = "You are currently ONNET";
                        DisplaySnackBar = true;
                    }

                    // LoadOnnetProductAsync catches these same exception types itself, so the
                    // handlers here only see failures that escape it.
                    await LoadOnnetProductAsync();
                }
                catch (NotConnectedException ex)
                {
                    if (InForeGround)
                    {
                        ShowNotConnectedModalPopup();
                    }
                }
                catch (NotLoggedInException ex)
                {
                    LoginSessionExpiredCommand.Execute();
                }
                catch (WebServiceException ex)
                {
                    if (InForeGround)
                    {
                        ShowWebServiceErrorModalPopup(ex);
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure is only logged on this path; no error text is shown.
                    Mvx.Error("Error [DashboardViewModel] :: fetching onnet data " + ex.Message);
                }
                finally
                {

                    // Unlike the account path, busy is cleared here unconditionally.
                    IsBusy = false;
                }
            }
            else
            {
                // The account path titles the screen with the user's first name; the
                // SelectedProduct setter later replaces the title with the product's name.
                Title = "Hi " + SettingsManager?.GetProfile()?.FirstName;
                try
                {
                    IsBusy = true;
                    // Runs on a thread-pool thread with a fixed order: LoadPrimaryProduct needs
                    // the ProductsDDList that the Products setter builds inside LoadProductsAsync.
                    await Task.WhenAll(
                        Task.Run(async () =>
                        {
                            await LoadProductsAsync();
                            LoadPrimaryProduct();
                        })
                    );
                }
                catch (NotConnectedException ex)
                {
                    if (InForeGround)
                    {
                        ShowNotConnectedModalPopup();
                    }
                }
                catch (NotLoggedInException ex)
                {
                    LoginSessionExpiredCommand.Execute();
                }
                catch (WebServiceException ex)
                {
                    if (InForeGround)
                    {
                        ShowWebServiceErrorModalPopup(ex);
                    }
                }
                catch (Exception ex)
                {
                    // Any unclassified failure shows the generic message and hides both the bill
                    // and buy buttons.
                    ProductErrorMsg = "Looks like there is no info to display currently. Please try again later.";
                    ShowBillButtons = false;
                    ShowProductErrorBuyButton = false;
                }
                finally
                {
                    // Once a product is selected, the background load started by the
                    // SelectedProduct setter owns IsBusy and clears it when it finishes. Clearing
                    // it here would hide the spinner too early.
                    if (SelectedProduct == null)
                    {
                        IsBusy = false;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while a user is logged in. Otherwise it fetches the subscription for the
        /// stored MSISDN and shows it as the only product.
        /// </summary>
        private async Task LoadOnnetProductAsync()
        {
            if (!Helpers.Utilities.IsLoggedIn())
            {
                try
                {
                    var msisdn = SettingsManager.GetMSISDN();
                    var onnetProductRes = await ProductsManager.GetSubscriptionDetailsAsync(msisdn, "DashboardViewModel");
                    // Setting Products rebuilds the dropdown as a single item with Id 0, tagged
                    // with the MSISDN.
                    Products = new List<MyProductItemViewModel>(new[]
                    {
                        new MyProductItemViewModel
                        {
                            PlanName = onnetProductRes.Payload.ProductName,
                            PhoneNumber = msisdn,
                            FriendlyName = onnetProductRes.Payload.Name,
                            ProductType = ProductType.Mobile
                        }
                    });

                    // This title is temporary: selecting the product on the next line makes the
                    // setter overwrite Title with the dropdown title, which is the payload's Name.
                    Title = onnetProductRes.Payload.ProductName;
                    // Every Id is at least 0, so this takes the first and only item. Assigning it
                    // starts the background load.
                    SelectedProduct = ProductsDDList.FirstOrDefault(x => x.Id >= 0);
                }
                catch (NotConnectedException)
                {
                    if (InForeGround)
                    {
                        ShowNotConnectedModalPopup();
                    }
                }
                catch (NotLoggedInException)
                {
                    LoginSessionExpiredCommand.Execute();
                }
                catch (WebServiceException ex)
                {
                    if (InForeGround)
                    {
                        ShowWebServiceErrorModalPopup(ex);
                    }
                }
                catch (Exception ex)
                {
                    // Unclassified failures set the generic message, which also hides the pager
                    // through ShowPager.
                    ProductErrorMsg = "Looks like there is no info to display currently. Please try again later.";
                    ShowBillButtons = false;
                    ShowProductErrorBuyButton = false;
                }
            }
        }

        /// <summary>
        /// Makes two sequential calls: first the user's associated services, then the products for
        /// them. Exceptions are not caught here; they reach Init or RefreshCommand.
        /// </summary>
        private async Task LoadProductsAsync()
        {
            var assostiatedServices = await UserAccountManager.GetAssociatedServicesAsync("DashboardViewModel", "LoadProductsAsync");
            var productsResponse = await ProductsManager.GetAssociatedProductsAsync(assostiatedServices);
            Products = new List<MyProductItemViewModel>(productsResponse);

            // An empty product list is shown as an error message, so ShowPager turns false and the
            // buttons are hidden. The user's name is added only when not ONNET.
            if (Products.Count == 0)
            {
                ProductErrorMsg = "Hi" + (IsOnnet ? "" : " " + SettingsManager?.GetProfile()?.FirstName) + ", we see you don’t have any products yet.";
                ShowBillButtons = false;
                ShowProductErrorBuyButton = false;
            }
        }

        /// <summary>
        /// Restores the saved favourite product, or asks the user to pick one.
        /// </summary>
        private void LoadPrimaryProduct()
        {
            var primaryMsisdn = SettingsManager?.GetFavoriteProduct();
            if (!string.IsNullOrEmpty(primaryMsisdn))
            {
                // The favourite is matched against the phone number stored in each item's Tag. A
                // match goes through the SelectedProduct setter, which starts the background load.
                SelectedProduct = ProductsDDList?.Where(p => p.Tag == primaryMsisdn).FirstOrDefault();
            }

            // If nothing is selected, the stored favourite is erased so a stale number is not
            // retried, and the chooser view is shown instead.
            if (SelectedProduct == null)
            {
                SettingsManager.SetFavoriteProduct("");
                ShowNoProductSelectedView = true;
            }
        }

        /// <summary>
        /// Rebuilds everything shown for PrimaryProduct: the resource models, the three child view
        /// models and the linked list of charts. The caller must have set PrimaryProduct, since its
        /// fields are read directly.
        /// </summary>
        private async Task LoadProductDetails()
        {
            // Resets the bound state first, so the view shows an empty, not-loaded dashboard while
            // the fetches run.
            ChartModel = new List<ProgressChartModel>();
            ProductDataLoaded = false;
            DataVM = null;
            VoiceVM = null;
            SmsVM = null;

            _dataResourcesModel = new BaseResourceModel();
            _voiceResourcesModel = new BaseResourceModel();
            _smsResourcesModel = new BaseResourceModel();

            // Must run in this order. The history step reads the resource models filled by the
            // free-resource step and stores UsageHistory on them, and both happen before the
            // models are serialized below.
            await LoadFreeResourcesAsync();
            await LoadUsageHistoryDetailAsync();

            // The child view models are built directly through the loader instead of being
            // navigated to. Each receives its resource model and the product detail as JSON
            // strings, so the children get a snapshot and do not see later changes to these
            // fields.
            var vmLoader = Mvx.Resolve<IMvxViewModelLoader>();
            // One snapshot of PrimaryProduct is shared by all three child requests and all three
            // charts.
            var productDetailNavigationModel = new ProductDetailNavigation
            {
                AccountSource = PrimaryProduct.Source,
                FriendlyName = PrimaryProduct.FriendlyName,
                ContactId = PrimaryProduct.ContactId,
                CustomerId = PrimaryProduct.CustomerId,
                PlanName = PrimaryProduct.PlanName,
                PlanNumber = PrimaryProduct.PhoneNumber,
                PlanType = PrimaryProduct.PlanType,
                ProductType = PrimaryProduct.ProductType,
                BanNumber = PrimaryProduct.BanNumber,
                ProductId = PrimaryProduct.ProductId
            };

            //Prepare VMs
            var dataBundleRequest = MvxViewModelRequest.GetDefaultRequest(typeof(PersonalDashboardDataViewModel));
            // The parameter keys differ per child (dataResourceModel, voiceResourceModel,
            // smsResourceModel), while productDetail is the same for all three.
            dataBundleRequest.ParameterValues = new Dictionary<string, string>
            {
                {
                    "dataResourceModel", JsonConvert.SerializeObject(_dataResourcesModel)
                },
                {
                    "productDetail", JsonConvert.SerializeObject(productDetailNavigationModel)
                }
            };

            DataVM = vmLoader.LoadViewModel(dataBundleRequest, null) as PersonalDashboardDataViewModel;

            var voiceBundleRequest = MvxViewModelRequest.GetDefaultRequest(typeof(PersonalDashboardVoiceViewModel));
            voiceBundleRequest.ParameterValues = new Dictionary<string, string>
            {
                {
                    "voiceResourceModel", JsonConvert.SerializeObject(_voiceResourcesModel)
                },
                {
                    "productDetail", JsonConvert.SerializeObject(productDetailNavigationModel)
                }
            };

            VoiceVM = vmLoader.LoadViewModel(voiceBundleRequest, null) as PersonalDashboardVoiceViewModel;

            var smsBundleRequest = MvxViewModelRequest.GetDefaultRequest(typeof(PersonalDashboardSmsViewModel));
            smsBundleRequest.ParameterValues = new Dictionary<string, string>
            {
                {
                    "smsResourceModel", JsonConvert.SerializeObject(_smsResourcesModel)
                },
                {
                    "productDetail", JsonConvert.SerializeObject(productDetailNavigationModel)
                }
            };

            SmsVM = vmLoader.LoadViewModel(smsBundleRequest, null) as PersonalDashboardSmsViewModel;

            // The chart values are read back from the child view model, not from the resource
            // model, so they reflect whatever the child derived from its parameters. Max stays at
            // 100 while PercentLeft comes from the child's percentage.
            var progressChartModelVoice = new ProgressChartModel
            {
                Title = Title,
                SelectedChart = "VOICE",
                IsUnlimited = VoiceVM.IsUnlimited,
                AmountUsedText = VoiceVM.UsedTitle,
                AmountUsedValue = VoiceVM.UsedAmount,
                AmountRemainingText = VoiceVM.LeftTitle,
                AmountRemainingValue = VoiceVM.LeftAmount,
                Max = 100,
                BundleTotal = VoiceVM.TotalAmount + "" ?? "",
                IsActive = VoiceVM.Bundles?.Count > 0,
                UsageHistoryVisible = VoiceVM.IsHistoryVisible,
                ProductDetails = productDetailNavigationModel,
                UsageHistory = _voiceResourcesModel.UsageHistory,
                UsageHistoryType = UsageHistoryType.Voice
            };

            // A chart is added only when its child has bundles. A null Bundles makes the lifted
            // comparison false, so that service is left out, exactly as an empty list is.
            if (progressChartModelVoice.IsActive)
            {
                progressChartModelVoice.PercentLeft = VoiceVM.PercentageLeftAmount;
                ChartModel.Add(progressChartModelVoice);
            }

            // The data chart upper-cases its used and left titles; the voice and SMS charts keep
            // theirs as given.
            var progressChartModelData = new ProgressChartModel
            {
                Title = Title,
                SelectedChart = "DATA",
                IsUnlimited = DataVM.IsUnlimited,
                AmountUsedText = DataVM.UsedTitle.ToUpper(),
                AmountUsedValue = DataVM.UsedAmount,
                AmountRemainingText = DataVM.LeftTitle.ToUpper(),
                AmountRemainingValue = DataVM.LeftAmount,
                Max = 100,
                BundleTotal = DataVM.TotalAmount + "" ?? "",
                IsActive = DataVM.Bundles?.Count > 0,
                UsageHistoryVisible = DataVM.IsHistoryVisible,
                ProductDetails = productDetailNavigationModel,
                UsageHistory = _dataResourcesModel.UsageHistory,
                UsageHistoryType = UsageHistoryType.Data
            };

            if (progressChartModelData.IsActive)
            {
                progressChartModelData.PercentLeft = DataVM.PercentageLeftAmount;
                ChartModel.Add(progressChartModelData);
            }

            var progressChartModelSms = new ProgressChartModel
            {
                Title = Title,
                SelectedChart = "SMS",
                IsUnlimited = SmsVM.IsUnlimited,
                AmountUsedText = SmsVM.UsedTitle,
                AmountUsedValue = SmsVM.UsedAmount,
                AmountRemainingText = SmsVM.LeftTitle,
                AmountRemainingValue = SmsVM.LeftAmount,
                Max = 100,
                BundleTotal = SmsVM.TotalAmount + "" ?? "",
                IsActive = SmsVM.Bundles?.Count > 0,
                UsageHistoryVisible = SmsVM.IsHistoryVisible,
                ProductDetails = productDetailNavigationModel,
                UsageHistory = _smsResourcesModel.UsageHistory,
                UsageHistoryType = UsageHistoryType.SMS
            };

            // The same rule as for voice and data: SMS appears only when its child reports at
            // least one bundle.
            if (progressChartModelSms.IsActive)
            {
                progressChartModelSms.PercentLeft = SmsVM.PercentageLeftAmount;
                ChartModel.Add(progressChartModelSms);
            }



            // Links each chart to its neighbours so the view can label the previous and next
            // pages. For example, with voice and SMS active but no data, the first chart is marked
            // IsFirst with next text "SMS", and the second gets previous text "VOICE" and is
            // marked IsLast. A single chart is both first and last.
            for (var i = 0; i < ChartModel.Count; i++)
            {
                ChartModel[i].PrimaryProduct = PrimaryProduct;
                if (i == 0)
                {
                    ChartModel[i].PreviousChartText = "";
                    ChartModel[i].PreviousChartValue = "";
                    ChartModel[i].IsFirst = true;
                }
                else
                {
                    // The neighbour's value is its BundleTotal, a space, and its
                    // AmountRemainingText without the last four characters.
                    var percentageText =
                        ChartModel[i - 1].AmountRemainingText.Substring(0,
                            ChartModel[i - 1].AmountRemainingText.Length - 4);

                    ChartModel[i].PreviousChartText = ChartModel[i - 1].SelectedChart;
                    ChartModel[i].PreviousChartValue = ChartModel[i - 1].BundleTotal + " " + percentageText;
                }

                if (i + 1 < ChartModel.Count)
                {
                    var remainingPercentageText =
                        ChartModel[i + 1].AmountRemainingText.Substring(0,
                            ChartModel[i + 1].AmountRemainingText.Length - 4);

                    ChartModel[i].NextChartText = ChartModel[i + 1].SelectedChart;
                    ChartModel[i].NextChartValue =
                        ChartModel[i + 1].BundleTotal + " " + remainingPercentageText;
                }
                else
                {
                    ChartModel[i].NextChartText = "";
                    ChartModel[i].NextChartValue = "";
                    ChartModel[i].IsLast = true;
                }
            }
            // Marks the data as loaded and raises ProductLoadedEvent here. The SelectedProduct
            // task and RefreshCommand raise it again in their finally blocks.
            ProductDataLoaded = true;
            ProductLoadedEvent?.Invoke(this, null);
        }

        /// <summary>
        /// Chooses the source by product type: mobile free resources, fixed-line voice resources,
        /// or ISP internet usage. Nothing happens when PrimaryProduct is null or its type is none
        /// of these three.
        /// </summary>
        private async Task LoadFreeResourcesAsync()
        {
            if (PrimaryProduct != null)
            {
                if (PrimaryProduct.ProductType == ProductType.Mobile)
                {
                    try
                    {
                        // ConfigureAwait(false) means the code after this may run on a thread-pool
                        // thread, so the property changes below can be raised off the UI thread.
                        var response = await ProductsManager.GetFreeResourcesAsync(PrimaryProduct.PhoneNumber, "DashboardViewModel")
                            .ConfigureAwait(false);
                        // Service names are compared case-insensitively, so "voice/video" also
                        // matches.
                        var groupedVoiceEnumeration =
                            response.Where(s => string.Equals(s.Service, "VOICE/VIDEO", StringComparison.OrdinalIgnoreCase));

                        // Turns the filter into a list once, so the later counts and sums do not
                        // re-run the query.
                        var voiceEnumerable = groupedVoiceEnumeration as IList<GetFreeResourceModel> ??
                                              groupedVoiceEnumeration.ToList();
                        if (voiceEnumerable.FirstOrDefault() != null)
                        {
                            // Voice totals are kept in minutes. MINUTES entries are added as they
                            // are and SECONDS entries are divided by 60; entries in any other unit
                            // are left out of the totals but still listed as bundles. For example,
                            // 30 minutes left and 10 used, plus 120 seconds left and 60 used, give
                            // totalVoice 32 and usedVoice 11.
                            double totalVoice = 0;
                            double usedVoice = 0;
                            const string GlobalUnitOfMeasureForVoice = "MINUTES";
                            var minutes = voiceEnumerable.Where(x => x.SubscriberFreeResource.Measure.ToUpper() == "MINUTES").ToList();
                            var seconds = voiceEnumerable.Where(x => x.SubscriberFreeResource.Measure.ToUpper() == "SECONDS").ToList();
                            if (minutes != null && minutes.Count > 0)
                            {
                                totalVoice = minutes.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount);
                                usedVoice = minutes.Sum(a => a.SubscriberFreeResource.UsedAmount);
                            }
                            if (seconds != null && seconds.Count > 0)
                            {
                                totalVoice += seconds.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount) / 60;
                                usedVoice += seconds.Sum(a => a.SubscriberFreeResource.UsedAmount) / 60;
                            }

                            // totalVoice holds the remaining amount, so the displayed total is
                            // remaining plus used (43 in the example above), and LeftAmount is the
                            // remaining amount alone.
                            _voiceResourcesModel.TotalAmount =
                                DataSizeFormatter.GetFormattedMinutesAndSeconds(totalVoice + usedVoice, GlobalUnitOfMeasureForVoice, 2);
                            _voiceResourcesModel.UsedAmount = DataSizeFormatter.GetFormattedMinutesAndSeconds(usedVoice, GlobalUnitOfMeasureForVoice, 2);
                            _voiceResourcesModel.LeftAmount =
                                DataSizeFormatter.GetFormattedMinutesAndSeconds(totalVoice, GlobalUnitOfMeasureForVoice, 2);
                            // The whole voice model counts as unlimited if any single voice bundle
                            // is unlimited.
                            _voiceResourcesModel.IsUnlimited =
                                voiceEnumerable.Any(a => a.SubscriberFreeResource.IsUnlimited);
                            _voiceResourcesModel.UnitOfMeasureForTotalAmount = "MINS";
                            _voiceResourcesModel.UnitOfMeasureForUsedAmount = "MINS";
                            _voiceResourcesModel.UnitOfMeasureForLeftAmount = "MINS";
                            // Each bundle is formatted in its own unit, but its unit labels are
                            // fixed to "MINUTES". PercentAvailable is remaining over remaining
                            // plus used, floored: 30 left and 10 used give floor(30 / 40 × 100) =
                            // 75. The expiry text uses TimeSpan.Days, which truncates toward zero,
                            // so 36 hours ahead reads "1 days".
                            _voiceResourcesModel.Bundles = new ObservableCollection<BundleModel>(
                                    voiceEnumerable.Select(a =>
                                        new BundleModel
                                        {
                                            BundleName = a.SubscriberFreeResource.TypeName,
                                            ExpiryDate = a.SubscriberFreeResource.ExpiryDate,
                                            TotalAmount = DataSizeFormatter.GetFormattedMinutesAndSeconds(a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount, a.SubscriberFreeResource.Measure, 2),
                                            UsedAmount = DataSizeFormatter.GetFormattedMinutesAndSeconds(a.SubscriberFreeResource.UsedAmount, a.SubscriberFreeResource.Measure, 2),
                                            LeftAmount = DataSizeFormatter.GetFormattedMinutesAndSeconds(a.SubscriberFreeResource.TotalRemainingAmount, a.SubscriberFreeResource.Measure, 2),
                                            FriendlyExpiryDateString = "Expires in " + (a.SubscriberFreeResource.ExpiryDate - DateTime.Now).Days.ToString() + " days",
                                            UnitOfMeasureForTotalAmount = "MINUTES",
                                            UnitOfMeasureForLeftAmount = "MINUTES",
                                            UnitOfMeasureForUsedAmount = "MINUTES",
                                            PercentAvailable = (int)Math.Floor(a.SubscriberFreeResource.TotalRemainingAmount / (a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount) * 100),
                                            IsUnlimited = a.SubscriberFreeResource.IsUnlimited
                                        }));
                        }

                        // WLAN entries are used only in the final "no bundles" check, never in the
                        // totals.
                        var wlanEnumeration = response.Where(s => string.Equals(s.Service, "WLAN", StringComparison.OrdinalIgnoreCase));
                        var gprsEnumeration = response.Where(s => string.Equals(s.Service, "GPRS", StringComparison.OrdinalIgnoreCase));

                        // Only GPRS entries whose Type is "aggregated" or one of the listed codes
                        // count toward the data totals and units. The Bundles list below is still
                        // built from every GPRS entry.
                        var gprsDataEnumeration = gprsEnumeration.Where(p =>
                            p.SubscriberFreeResource.Type == "aggregated" ||
                            p.SubscriberFreeResource.Type == "5022" ||
                            p.SubscriberFreeResource.Type == "5002" ||
                            p.SubscriberFreeResource.Type == "5029" ||
                            p.SubscriberFreeResource.Type == "5119" ||
                            p.SubscriberFreeResource.Type == "5044" ||
                            p.SubscriberFreeResource.Type == "5118" ||
                            p.SubscriberFreeResource.Type == "5150" ||
                            p.SubscriberFreeResource.Type == "5127" ||
                            p.SubscriberFreeResource.Type == "5164" ||
                            p.SubscriberFreeResource.Type == "5163" ||
                            p.SubscriberFreeResource.Type == "5162" ||
                            p.SubscriberFreeResource.Type == "5081" ||
                            p.SubscriberFreeResource.Type == "5045" ||
                            p.SubscriberFreeResource.Type == "5174" ||
                            p.SubscriberFreeResource.Type == "5175" ||
                            p.SubscriberFreeResource.Type == "5177" ||
                            p.SubscriberFreeResource.Type == "5080" ||
                            p.SubscriberFreeResource.Type == "5149");

                        var dataEnumerable = gprsDataEnumeration as IList<GetFreeResourceModel> ??
                                             gprsDataEnumeration.ToList();
                        if (dataEnumerable.FirstOrDefault() != null)
                        {
                            var totalData = gprsDataEnumeration.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount);
                            var usedData = gprsDataEnumeration.Sum(a => a.SubscriberFreeResource.UsedAmount);

                            // Unlike voice, which is updated in place, the data model is replaced
                            // as a whole. The unformatted amounts are kept so that
                            // LoadUsageHistoryDetailAsync can turn the used bytes into megabytes.
                            _dataResourcesModel = new BaseResourceModel
                            {
                                TotalAmount = DataSizeFormatter.GetFormattedDataSize(totalData + usedData, 2),
                                UsedAmount = DataSizeFormatter.GetFormattedDataSize(usedData, 2),
                                LeftAmount = DataSizeFormatter.GetFormattedDataSize(totalData, 2),
                                IsUnlimited = gprsDataEnumeration.Any(a => a.SubscriberFreeResource.IsUnlimited),
                                
                                UnFormattedTotalAmount = totalData + usedData,
                                UnFormattedLeftAmount = totalData,
                                UnFormattedUsedAmount = usedData,
                                UnitOfMeasureForTotalAmount = gprsDataEnumeration.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper() == "BYTES" ?
                                    DataSizeFormatter.GetLargestUnitOfMeasurement(gprsDataEnumeration.Sum(a => a.SubscriberFreeResource.UsedAmount) + gprsDataEnumeration.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount)).ToString() :
                                    gprsDataEnumeration.FirstOrDefault().SubscriberFreeResource.Measure,
                                UnitOfMeasureForUsedAmount = gprsDataEnumeration.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper() == "BYTES" ?
                                    DataSizeFormatter.GetLargestUnitOfMeasurement(gprsDataEnumeration.Sum(a => a.SubscriberFreeResource.UsedAmount)).ToString() :
                                    gprsDataEnumeration.FirstOrDefault().SubscriberFreeResource.Measure,
                                UnitOfMeasureForLeftAmount = gprsDataEnumeration.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper() == "BYTES" ?
                                    DataSizeFormatter.GetLargestUnitOfMeasurement(gprsDataEnumeration.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount)).ToString() :
                                    gprsDataEnumeration.FirstOrDefault().SubscriberFreeResource.Measure,
                                Bundles = new ObservableCollection<BundleModel>(
                                    gprsEnumeration.Select(a =>
                                        new BundleModel
                                        {
                                            BundleName = a.SubscriberFreeResource.TypeName,
                                            ExpiryDate = a.SubscriberFreeResource.ExpiryDate,
                                            TotalAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES" ? DataSizeFormatter.GetFormattedDataSize(a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount, 2) :
                                            a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount,
                                            UsedAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES" ? DataSizeFormatter.GetFormattedDataSize(a.SubscriberFreeResource.UsedAmount, 2) :
                                            a.SubscriberFreeResource.UsedAmount,
                                            LeftAmount = DataSizeFormatter.GetFormattedDataSize(a.SubscriberFreeResource.TotalRemainingAmount, 2),
                                            FriendlyExpiryDateString = "Expires in " + (a.SubscriberFreeResource.ExpiryDate - DateTime.Now).Days.ToString() + " days",
                                            UnitOfMeasureForTotalAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES" ?
                                                DataSizeFormatter.GetLargestUnitOfMeasurement(a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount).ToString() :
                                                a.SubscriberFreeResource.Measure,
                                            UnitOfMeasureForLeftAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES" ?
                                                DataSizeFormatter.GetLargestUnitOfMeasurement(a.SubscriberFreeResource.TotalRemainingAmount).ToString() :
                                                a.SubscriberFreeResource.Measure,
                                            UnitOfMeasureForUsedAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES" ?
                                                DataSizeFormatter.GetLargestUnitOfMeasurement(a.SubscriberFreeResource.UsedAmount).ToString() :
                                                a.SubscriberFreeResource.Measure,
                                            PercentAvailable = (int)Math.Floor(a.SubscriberFreeResource.TotalRemainingAmount / (a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount) * 100),
                                            IsUnlimited = a.SubscriberFreeResource.IsUnlimited
                                        }))
                            };
                        }

                        // SMS amounts stay as raw numbers, with no formatting. All three unit
                        // labels take the first entry's Measure, and each bundle keeps its own
                        // Measure.
                        var smsEnumeration =
                            response.Where(s => string.Equals(s.Service, "SMS/MMS", StringComparison.OrdinalIgnoreCase));
                        var smsEnumerable = smsEnumeration as IList<GetFreeResourceModel> ??
                                            smsEnumeration.ToList();
                        if (smsEnumerable.FirstOrDefault() != null)
                        {
                            var totalSms = smsEnumerable.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount);
                            var usedSms = smsEnumerable.Sum(a => a.SubscriberFreeResource.UsedAmount);
                            var measure = smsEnumerable.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper();

                            // A fresh instance replaces the one created in LoadProductDetails,
                            // just as the data branch does.
                            _smsResourcesModel = new BaseResourceModel();

                            _smsResourcesModel.TotalAmount = totalSms + usedSms;
                            _smsResourcesModel.UsedAmount = usedSms;
                            _smsResourcesModel.LeftAmount = totalSms;
                            _smsResourcesModel.IsUnlimited = smsEnumerable.Any(a => a.SubscriberFreeResource.IsUnlimited);
                            _smsResourcesModel.UnitOfMeasureForTotalAmount = smsEnumerable.FirstOrDefault().SubscriberFreeResource.Measure;
                            _smsResourcesModel.UnitOfMeasureForUsedAmount = smsEnumerable.FirstOrDefault().SubscriberFreeResource.Measure;
                            _smsResourcesModel.UnitOfMeasureForLeftAmount = smsEnumerable.FirstOrDefault().SubscriberFreeResource.Measure;
                            _smsResourcesModel.Bundles = new ObservableCollection<BundleModel>(
                                smsEnumerable.Select(a =>
                                    new BundleModel
                                    {
                                        BundleName = a.SubscriberFreeResource.TypeName,
                                        ExpiryDate = a.SubscriberFreeResource.ExpiryDate,
                                        TotalAmount = a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount,
                                        UsedAmount = a.SubscriberFreeResource.UsedAmount,
                                        LeftAmount = a.SubscriberFreeResource.TotalRemainingAmount,
                                        FriendlyExpiryDateString = "Expires in " + (a.SubscriberFreeResource.ExpiryDate - DateTime.Now).Days.ToString() + " days",
                                        UnitOfMeasureForTotalAmount = a.SubscriberFreeResource.Measure,
                                        UnitOfMeasureForLeftAmount = a.SubscriberFreeResource.Measure,
                                        UnitOfMeasureForUsedAmount = a.SubscriberFreeResource.Measure,
                                        PercentAvailable = (int)Math.Floor(a.SubscriberFreeResource.TotalRemainingAmount / (a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount) * 100),
                                        IsUnlimited = a.SubscriberFreeResource.IsUnlimited
                                    }));
                        }

                        // Shows the buy prompt only when all four groups are empty. The GPRS count
                        // uses the unfiltered list, so GPRS entries with unlisted types still
                        // count as existing bundles.
                        if(wlanEnumeration.ToList().Count == 0 && 
                            smsEnumerable.ToList().Count == 0 &&
                            voiceEnumerable.ToList().Count == 0 &&
                            gprsEnumeration.ToList().Count == 0)
                        {
                            ShowProductErrorBuyButton = true;
                            ProductErrorMsg =
                                "Your bundles have expired or you haven't bought bundles for a while. Get data now and stay connected.";
                        }
                        else
                        {
                            // At least one bundle exists, so any earlier error text is cleared and
                            // the pager returns.
                            ProductErrorMsg = string.Empty;
                        }
                    }
                    catch (NotLoggedInException ex)
                    {
                        // An expired session goes to the session command; every other failure in
                        // the mobile branch shows the generic message without the buy button.
                        LoginSessionExpiredCommand.Execute();
                    }
                    catch (Exception ex)
                    {
                        ProductErrorMsg = "Looks like there is no info to display currently. Please try again later.";
                        ShowProductErrorBuyButton = false;
                    }
                }
                else if (PrimaryProduct.ProductType == ProductType.FixedLine)
                {
                    // Fixed-line products get their voice model from the manager as a whole,
                    // replacing the one created in LoadProductDetails.
                    Task<BaseResourceModel> voiceResourcesAwaitable = null;
                    try
                    {
                        voiceResourcesAwaitable =
                            ProductsManager.GetFixedVoiceFreeResourcesAsync(PrimaryProduct.CustomerId,
                                PrimaryProduct.BanNumber, "DashboardViewModel");

                        await Task.WhenAll(voiceResourcesAwaitable);

                        // WhenAll has already completed the single task, so reading Result here
                        // does not block.
                        _voiceResourcesModel = voiceResourcesAwaitable.Result;

                        // No bundles means the buy prompt with the expiry message; any bundle
                        // clears the error.
                        if (_voiceResourcesModel.Bundles.Count == 0)
                        {
                            ShowProductErrorBuyButton = true;
                            ProductErrorMsg =
                                "Your bundles have expired or you haven't bought bundles for a while. Get data now and stay connected.";
                        }
                        else
                        {
                            ProductErrorMsg = string.Empty;
                        }
                    }
                    catch (NotLoggedInException ex)
                    {
                        LoginSessionExpiredCommand.Execute();
                    }
                    catch (Exception ex)
                    {
                        ProductErrorMsg = "Looks like there is no info to display currently. Please try again later.";
                        ShowProductErrorBuyButton = false;
                    }
                }
                else if (PrimaryProduct.ProductType == ProductType.ISP)
                {
                    // ISP products take two steps: look up the product's email address, then fetch
                    // the email-service internet usage for it into the data model. In this branch
                    // a NotLoggedInException also lands in the generic handler.
                    try
                    {
                        var productEmailAddress =
                            await ProductsManager.GetProductEmailAddressAsync(PrimaryProduct.ProductId, "MyProductsViewModel");

                        _dataResourcesModel =
                            await ProductsManager.GetPrirodexInternetServiceUsageAsync(productEmailAddress,
                                ServiceName.Email, "DashboardViewModel");

                        if (_dataResourcesModel.Bundles.Count == 0)
                        {
                            ShowProductErrorBuyButton = true;
                            ProductErrorMsg =
                                "Your bundles have expired or you haven't bought bundles for a while. Get data now and stay connected.";
                        }
                        else
                        {
                            ProductErrorMsg = string.Empty;
                        }
                    }
                    catch (Exception ex)
                    {
                        ProductErrorMsg = "Looks like there is no info to display currently. Please try again later.";
                        ShowProductErrorBuyButton = false;
                    }
                }
            }
        }

        /// <summary>
        /// Builds six-month usage histories for voice, data and SMS from billing summaries that
        /// start one month back, and attaches each to its resource model. Products that are neither
        /// Mobile nor FixedLine leave the summary list empty, so nothing is attached.
        /// </summary>
        public async Task LoadUsageHistoryDetailAsync()
        {
            try
            {
                var usageSummaryHistoryItemsModel = new List<BillingUsageSummaryItemModel>();

                if (PrimaryProduct != null)
                {
                    if (PrimaryProduct.ProductType == ProductType.Mobile)
                    {
                        usageSummaryHistoryItemsModel =
                            await BillingManager.GetBillingUsageHistorySummaryAsync((int)UsageServiceId.Mobile,
                                DateTime.Now.AddMonths(-1), PrimaryProduct.BanNumber,
                                PrimaryProduct.PhoneNumber, "PersonalDashboardContainerViewModel");
                    }
                    else if (PrimaryProduct.ProductType == ProductType.FixedLine)
                    {
                        usageSummaryHistoryItemsModel =
                            await BillingManager.GetBillingUsageHistorySummaryAsync((int)UsageServiceId.Fixed,
                                DateTime.Now.AddMonths(-1), PrimaryProduct.BanNumber,
                                PrimaryProduct.PhoneNumber, "PersonalDashboardContainerViewModel");
                    }
                }

                // With no summaries, the resource models keep no UsageHistory, and the charts
                // built later carry null history.
                if (usageSummaryHistoryItemsModel != null && usageSummaryHistoryItemsModel.Count > 0)
                {
                    // Event types are compared after upper-casing, so any letter case of "voice"
                    // matches.
                    var voiceUsageSummaries = usageSummaryHistoryItemsModel.Where(x => x.EventType.ToUpper() == "VOICE").ToList();
                    var usageHistoryModel = new UsageHistoryDetailViewModel(UsageHistoryType.Voice);
                    var voiceMonthsInYear = usageHistoryModel.Months;
                    // Creates one slot per month from six months ago to last month. For current
                    // month M the slots are M-6 through M-1.
                    for (var i = 0; i < 6; i++)
                        voiceMonthsInYear.Add(new UsageHistoryMonthViewModel
                        {
                            MonthDate = DateTime.Now.AddMonths(-6 + i)
                        });

                    foreach (var month in voiceUsageSummaries)
                    {
                        // Each summary writes its CallDuration into the slot with the same year
                        // and month.
                        usageHistoryModel.Months.Where(x => x.MonthDate.Year == month.BillMonth.Year && x.MonthDate.Month == month.BillMonth.Month).FirstOrDefault().UsageAmount = month.CallDuration;
                    }

                    //Add current month with the amount of usage
                    if (_voiceResourcesModel != null)
                    {
                        // Adds the current month, dated on its first day: on day 17, AddDays(-16)
                        // goes back to day 1 and keeps the time of day.
                        usageHistoryModel.Months.Add(new UsageHistoryMonthViewModel
                        {
                            MonthDate = DateTime.Now.AddDays(-DateTime.Now.Day + 1),
                            UsageAmount = _voiceResourcesModel.UsedAmount * 60
                        });
                        // Drops the first slot whose month number equals that of six months ago,
                        // which is the oldest slot. This leaves six slots, M-5 through M.
                        usageHistoryModel.Months.Remove(usageHistoryModel.Months.FirstOrDefault(x => x.MonthDate.Month == DateTime.Now.AddMonths(-6).Month));
                        _voiceResourcesModel.UsageHistory = usageHistoryModel;
                    }

                    // Data history uses each summary's UsageMb, built from the same six-slot
                    // layout as voice.
                    var dataUsageSummaries = usageSummaryHistoryItemsModel.Where(x => x.EventType.ToUpper() == "DATA").ToList();
                    var usageHistoryDataModel = new UsageHistoryDetailViewModel(UsageHistoryType.Data);
                    //Add all months to the list
                    for (var i = 0; i < 6; i++)
                        usageHistoryDataModel.Months.Add(new UsageHistoryMonthViewModel
                        {
                            MonthDate = DateTime.Now.AddMonths(-6 + i)
                        });

                    foreach (var month in dataUsageSummaries)
                    {
                        usageHistoryDataModel.Months.Where(x => x.MonthDate.Year == month.BillMonth.Year && x.MonthDate.Month == month.BillMonth.Month).FirstOrDefault().UsageAmount = month.UsageMb;
                    }

                    //Add current month with the amount of usage
                    if (_dataResourcesModel != null)
                    {
                        // The current month converts the unformatted used bytes to megabytes by
                        // dividing by 1024 × 1024, and falls back to 0 when the amount is null.
                        usageHistoryDataModel.Months.Add(new UsageHistoryMonthViewModel
                        {
                            MonthDate = DateTime.Now.AddDays(-DateTime.Now.Day + 1),
                            UsageAmount = _dataResourcesModel?.UnFormattedUsedAmount / 1048576 ?? 0 //bytes
                        });
                        usageHistoryDataModel.Months.Remove(usageHistoryDataModel.Months.FirstOrDefault(x => x.MonthDate.Month == DateTime.Now.AddMonths(-6).Month));
                        _dataResourcesModel.UsageHistory = usageHistoryDataModel;
                    }

                    // SMS history accepts the event types "SMS", "SMS/MMS" and "MMS", and takes
                    // each summary's Total as the usage.
                    var smsUsageSummaries = usageSummaryHistoryItemsModel.Where(x => x.EventType.ToUpper() == "SMS" || x.EventType.ToUpper() == "SMS/MMS" || x.EventType.ToUpper() == "MMS").ToList();
                    var usageHistorySmsModel = new UsageHistoryDetailViewModel(UsageHistoryType.SMS);
                    //Add all months to the list
                    for (var i = 0; i < 6; i++)
                        usageHistorySmsModel.Months.Add(new UsageHistoryMonthViewModel
                        {
                            MonthDate = DateTime.Now.AddMonths(-6 + i)
                        });

                    foreach (var month in smsUsageSummaries)
                    {
                        usageHistorySmsModel.Months.Where(x => x.MonthDate.Year == month.BillMonth.Year && x.MonthDate.Month == month.BillMonth.Month).FirstOrDefault().UsageAmount = month.Total;
                    }

                    //Add current month with the amount of usage
                    if (_smsResourcesModel != null)
                    {
                        usageHistorySmsModel.Months.Add(new UsageHistoryMonthViewModel
                        {
                            MonthDate = DateTime.Now.AddDays(-DateTime.Now.Day + 1),
                            UsageAmount = _smsResourcesModel?.UsedAmount ?? 0
                        });
                        // Applies the same rolling of the window as voice and data: the current
                        // month goes in and the oldest slot comes out.
                        usageHistorySmsModel.Months.Remove(usageHistorySmsModel.Months.FirstOrDefault(x => x.MonthDate.Month == DateTime.Now.AddMonths(-6).Month));
                        _smsResourcesModel.UsageHistory = usageHistorySmsModel;
                    }

                    var wifiUsageSummaries = usageSummaryHistoryItemsModel.Where(x => x.EventType.ToUpper() == "WIFI").ToList();
                    var usageHistoryWifiModel = new UsageHistoryDetailViewModel(UsageHistoryType.Wifi);
                    //Add all months to the list
                    for (var i = 0; i < 6; i++)
                        usageHistoryWifiModel.Months.Add(new UsageHistoryMonthViewModel
                        {
                            MonthDate = DateTime.Now.AddMonths(-6 + i)
                        });
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Rebuilds the bill and wallet rows for PrimaryProduct. It empties BillItems first, so
        /// stale rows disappear while the load runs.
        /// </summary>
        private async Task LoadBillDetailsAsync()
        {
            BillItems = new ObservableCollection<DashboardBillItem>();
            _tempBillItems = new List<DashboardBillItem>();

            try
            {
                // ONNET and prepaid products show only wallet balances. Other plans load the bill
                // and the wallets at the same time.
                if (IsOnnet)
                {
                    await LoadBillWalletsAsync();
                }
                else if (PrimaryProduct.PlanType == PlanType.Prepaid)
                {
                    await LoadBillWalletsAsync();
                }
                else
                {
                    await Task.WhenAll(
                        LoadBillAsync(),
                        LoadBillWalletsAsync()
                    );
                }

                // Publishes the collected rows in one assignment once every loader has finished.
                BillItems = new ObservableCollection<DashboardBillItem>(_tempBillItems);
            }
            catch (NotLoggedInException ex)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Hides the bill buttons first, then adds one row per balance in ascending Rank order. The
        /// bill row from LoadBillAsync still goes in front of these.
        /// </summary>
        private async Task LoadBillWalletsAsync()
        {
            ShowBillButtons = false;
            try
            {
                var balanceResult = await BillingManager.GetBalanceAsync(PrimaryProduct.PhoneNumber, "DashboardViewModel");
                var balances = new ObservableCollection<GetBalanceResponse.Balance>(balanceResult?.Balances);
                var sortedBalances = new ObservableCollection<GetBalanceResponse.Balance>(balances.OrderBy(a => a.Rank));

                foreach (var balance in sortedBalances)
                {
                    _tempBillItems.Add(new DashboardBillItem(balance.Description, balance.BalanceAmount));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fetches all customer bills, caches them in _bills, and puts the bill matching the
        /// product's BanNumber in front. The cache is filled even when the result reports errors.
        /// </summary>
        private async Task LoadBillAsync()
        {
            try
            {
                MyBillingAccountResult resultObj = await BillingManager.GetCustomerBillsAsync("MyBillViewModel");
                _bills = new List<MyBillItemViewModel>(resultObj.BillingItems);

                if (resultObj.HasErrors)
                {
                    ShowBillButtons = false;
                    return;
                }

                var currentSelectedBill = _bills.FirstOrDefault(x => x.BanNumber == PrimaryProduct.BanNumber);
                if (currentSelectedBill == null)
                {
                    ShowBillButtons = false;
                    return;
                }

                // Inserting at index 0 keeps "Total Due" first, whichever loader finishes first,
                // and only a matched bill turns the bill buttons on.
                _tempBillItems.Insert(0, new DashboardBillItem("Total Due", currentSelectedBill.Amount));
                ShowBillButtons = true;
            }
            catch (NotLoggedInException ex)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (Exception ex)
            {
                ShowBillButtons = false;
            }
        }

        IMvxCommand _openPriroDexLink;
        /// <summary>
        /// Created on first access and reused afterwards, like every command below. It opens the
        /// generic web view on a fixed link and is set up to pop itself and dismiss with back.
        /// </summary>
        public IMvxCommand OpenPriroDexLink => _openPriroDexLink ??
                                             (_openPriroDexLink =
                                                 new MvxCommand(
                                                     () =>
                                                     {
                                                         ShowViewModel<GenericWebViewViewModel>(new
                                                         {
                                                             webViewLink = WebViewLink.AdvertGiph,
                                                             goBackTo = GenericWebViewGoBack.JustPopMe,
                                                             title = WebViewLink.AdvertGiph.ToAnalyticsTitle(),
                                                             dismissalType = DismissalType.Back
                                                         });
                                                     }));

        MvxCommand _closeSnackBarCommand;
        /// <summary>
        /// Hides the notice and saves the choice, so Init's ONNET path will not show it again.
        /// </summary>
        public MvxCommand CloseSnackBarCommand => _closeSnackBarCommand ?? (_closeSnackBarCommand = new MvxCommand(() =>
        {
            DisplaySnackBar = false;
            SettingsManager.SetShowDashboardNotification(false);
        }));

        IMvxCommand _topUpCommand;
        /// <summary>
        /// Opens the command centre with the same snapshot of PrimaryProduct fields that
        /// LoadProductDetails builds.
        /// </summary>
        public IMvxCommand TopUpCommand => _topUpCommand ?? (_topUpCommand = new MvxCommand(() =>
        {
            ProductDetailNavigation productDetailNav = new ProductDetailNavigation
            {
                AccountSource = PrimaryProduct.Source,
                FriendlyName = PrimaryProduct.FriendlyName,
                ContactId = PrimaryProduct.ContactId,
                CustomerId = PrimaryProduct.CustomerId,
                PlanName = PrimaryProduct.PlanName,
                PlanNumber = PrimaryProduct.PhoneNumber,
                PlanType = PrimaryProduct.PlanType,
                ProductType = PrimaryProduct.ProductType,
                BanNumber = PrimaryProduct.BanNumber,
                ProductId = PrimaryProduct.ProductId
            };

            ShowViewModel<CommandCentreViewModel>(productDetailNav);
        }));

        MvxCommand _logAnIssueCommand;
        /// <summary>
        /// Opens the issue-logging landing screen without passing any parameters.
        /// </summary>
        public MvxCommand LogAnIssueCommand => _logAnIssueCommand ?? (_logAnIssueCommand = new MvxCommand(() =>
        {
            ShowViewModel<LogAnIssueLandingViewModel>();
        }));

        MvxCommand _loginCommand;
        /// <summary>
        /// Opens the login screen without passing any parameters.
        /// </summary>
        public MvxCommand LoginCommand => _loginCommand ?? (_loginCommand = new MvxCommand(() =>
        {
            ShowViewModel<LoginViewModel>();
        }));

        MvxCommand _startTutorialCommand;
        public MvxCommand StartTutorialCommand => _startTutorialCommand ?? (_startTutorialCommand = new MvxCommand(() =>
        {
            // The tutorial receives its activator as a JSON string, marked as started from the
            // dashboard.
            ShowViewModel<TutorialViewModel>(new { tutorialActivator = JsonConvert.SerializeObject(TutorialViewModel.TutorialActivator.Dashboard) });
        }));



        IMvxAsyncCommand _payNowCommand;
        /// <summary>
        /// Looks up the EFT reference for the cached bill that matches PrimaryProduct, then opens
        /// the matching payment screen. If the lookup fails, the reference stays an empty string
        /// and navigation still goes ahead.
        /// </summary>
        public IMvxAsyncCommand PayNowCommand => _payNowCommand ?? (_payNowCommand = new MvxAsyncCommand(async () =>
        {
            IsBusy = true;
            var eftReference = "";
            var SelectedBill = _bills.FirstOrDefault(x => x.BanNumber == PrimaryProduct.BanNumber);
            try
            {
                var date6MonthsAgo = DateTime.Now.AddMonths(-6);
                var dateMonthAgo = DateTime.Now.AddMonths(-1);
                // Builds yyyyMM month keys with a zero-padded month, so month 3 gives "03" and
                // month 11 gives "11". The window runs from six months ago to last month, and the
                // same pair is passed twice.
                var billingMonthFrom = string.Format("{0}{1}", date6MonthsAgo.Year, (date6MonthsAgo.Month < 10 ? "0" + date6MonthsAgo.Month.ToString() : date6MonthsAgo.Month.ToString()));
                var billingMonthTo = string.Format("{0}{1}", dateMonthAgo.Year, (dateMonthAgo.Month < 10 ? "0" + dateMonthAgo.Month.ToString() : dateMonthAgo.Month.ToString()));

                var financialSummaryResponse = await BillingManager.GetAccountFinancialSummaryAsync(SelectedBill.BanNumber, billingMonthFrom, billingMonthTo, billingMonthFrom, billingMonthTo, "MyBillAccountTotalViewModel");
                // If any level of the response is missing, the reference becomes null, unlike a
                // thrown error, which leaves it empty.
                eftReference = financialSummaryResponse?.Payload?.FinancialAccount?.EftReference;
            }
            catch (Exception ex)
            {

            }
            finally
            {
                IsBusy = false;
            }

            // Mobile products go to the how-to-pay screen with only the reference. Other products
            // get a full pay-bill request.
            if (PrimaryProduct.ProductType == ProductType.Mobile)
            {
                ShowViewModel<HowDoIPayViewModel>(new
                {
                    eftReference = eftReference
                });
            }
            else
            {
                // A domain indicator of "f", in any case, marks the bill as fixed; any other
                // value, including null, marks it as mobile.
                var payBillRequest = JsonConvert.SerializeObject(PaymentNavigation.CreatePayBillRequest(
                    SelectedBill.BanOrCrmFaId,
                    SelectedBill?.Source,
                    SelectedBill?.DomainIndicator?.ToLower() == "f" ? "fixed" : "mobile",
                    SelectedBill.Amount));
                ShowViewModel<PayBillViewModel>(new
                {
                    paymentNav = payBillRequest,
                    eftReference = eftReference
                });
            }
        }));

        MvxAsyncCommand _refreshCommand;
        /// <summary>
        /// Manual retry. If the first load never produced a product, it repeats product discovery;
        /// otherwise it reloads details and bills for the current product. The events and IsBusy
        /// are always reset in finally.
        /// </summary>
        public MvxAsyncCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(async () =>
        {
            // Set first, then overwritten by whichever load or error path runs afterwards.
            ShowProductErrorBuyButton = true;

            if (IsOnnet)
            {
                try
                {
                    IsBusy = true;
                    if (PrimaryProduct == null) //retry, was onnet but call didn't succeed, so no product set
                    {
                        await LoadOnnetProductAsync();
                    }
                    else //normal product manual retry
                    {
                        await LoadProductDetails();
                    }
                    // On the ONNET path the bills reload after the details, one after the other,
                    // while the account path below runs both together.
                    await LoadBillDetailsAsync();
                }
                catch (NotConnectedException ex)
                {
                    if (InForeGround)
                    {
                        ShowNotConnectedModalPopup();
                    }
                }
                catch (NotLoggedInException ex)
                {
                    LoginSessionExpiredCommand.Execute();
                }
                catch (WebServiceException ex)
                {
                    if (InForeGround)
                    {
                        ShowWebServiceErrorModalPopup(ex);
                    }
                }
                catch (Exception ex)
                {
                    Mvx.Error("Error [DashboardViewModel] :: fetching data " + ex.Message);
                }
                finally
                {
                    ProductLoadedEvent?.Invoke(this, null);
                    LayoutBillEvent?.Invoke(this, null);
                    IsBusy = false;
                }
            }
            else
            {
                try
                {
                    IsBusy = true;
                    // With no product yet, the account path repeats the product discovery. A
                    // favourite match then starts its own background load through SelectedProduct.
                    if (PrimaryProduct == null)
                    {
                        await LoadProductsAsync();
                        LoadPrimaryProduct();
                    }
                    else //normal product manual retry
                    {
                        await Task.WhenAll(
                            LoadProductDetails(),
                            LoadBillDetailsAsync());
                    }
                }
                catch (NotConnectedException ex)
                {
                    if (InForeGround)
                    {
                        ShowNotConnectedModalPopup();
                    }
                }
                catch (NotLoggedInException ex)
                {
                    LoginSessionExpiredCommand.Execute();
                }
                catch (WebServiceException ex)
                {
                    if (InForeGround)
                    {
                        ShowWebServiceErrorModalPopup(ex);
                    }
                }
                catch (Exception ex)
                {
                    ProductErrorMsg = "Looks like there is no info to display currently. Please try again later.";
                    ShowBillButtons = false;
                    ShowProductErrorBuyButton = false;
                }
                finally
                {
                    ProductLoadedEvent?.Invoke(this, null);
                    LayoutBillEvent?.Invoke(this, null);
                    IsBusy = false;
                }
            }
        }));

        MvxAsyncCommand _billingDetailsCommand;
        public MvxAsyncCommand BillingDetailsCommand => _billingDetailsCommand ?? (_billingDetailsCommand = new MvxAsyncCommand(NavigateToBilling));

        /// <summary>
        /// ONNET users go straight to the wallet screen. Other users have the bill that matches
        /// PrimaryProduct handed to the billing manager before the account-total screen opens.
        /// </summary>
        private async Task NavigateToBilling()
        {
            if (IsOnnet)
            {
                ShowViewModel<MyBillProductWalletViewModel>();
            }
            else
            {
                // Yields null when the bills were never loaded or none matches, and that null is
                // what gets stored.
                var billingItemToSave = _bills?.FirstOrDefault(x => x.BanNumber == PrimaryProduct.BanNumber);
                await BillingManager.SetMyBillItemModelAsync(billingItemToSave);
                ShowViewModel<MyBillAccountTotalViewModel>();
            }
        }

        MvxCommand<UsageHistoryDetailViewModel> _navigateToUsageHistoryCommand;
        /// <summary>
        /// Serializes the chosen history model and a snapshot of the product, and passes both as
        /// strings to the usage chart screen.
        /// </summary>
        public MvxCommand<UsageHistoryDetailViewModel> NavigateToUsageHistoryCommand => _navigateToUsageHistoryCommand ?? (_navigateToUsageHistoryCommand = new MvxCommand<UsageHistoryDetailViewModel>((usageHistory) =>
        {
            var usageHistoryObject = JsonConvert.SerializeObject(usageHistory);
            var productDetailNavigationModel = JsonConvert.SerializeObject(new ProductDetailNavigation
            {
                AccountSource = PrimaryProduct.Source,
                FriendlyName = PrimaryProduct.FriendlyName,
                ContactId = PrimaryProduct.ContactId,
                CustomerId = PrimaryProduct.CustomerId,
                PlanName = PrimaryProduct.PlanName,
                PlanNumber = PrimaryProduct.PhoneNumber,
                PlanType = PrimaryProduct.PlanType,
                ProductType = PrimaryProduct.ProductType,
                BanNumber = PrimaryProduct.BanNumber,
                ProductId = PrimaryProduct.ProductId
            });

            ShowViewModel<UsageHistoryChartViewModel>(new
            {
                usageHistoryModel = usageHistoryObject,
                productDetail = productDetailNavigationModel
            });
        }));

        MvxCommand _skipTutorialCommand;
        public MvxCommand SkipTutorialCommand => _skipTutorialCommand ?? (_skipTutorialCommand = new MvxCommand(() =>
        {
            // Saves that the tutorial has been seen.
            SettingsManager.SetHasSeenTutorial(true);
        }));
    }
}
