/*
 * Loads the customer's products into item view models, splits them into mobile and home groups for
 * display, and fills in each item's usage resource and balance in the background.
 * LoadCustomerProductsAsync fetches the associated services, turns them into products and assigns
 * FullProductItems. That setter recounts the groups, rebuilds the greeting text, starts
 * GetItemDataCommand and reapplies the filter. MobileIsSelected and HomeIsSelected drive
 * RefreshFilter, which publishes the visible subset through ProductItems; on mobile devices the
 * two flags act as exclusive tabs, otherwise they are independent. Login expiry in any load runs
 * LoginSessionExpiredCommand, and other failures show a popup while InForeGround or fall back to
 * empty or failed states.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Akavache;
using AutoMapper;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using ZentaNo.Requests;
using ZentaNo.Responses;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class MyProductsViewModel : MyProductsBaseViewModel
    {
        #region Variables

        /// <summary>
        /// Gate for RefreshProductsCommand: false while the product list or per-item data is
        /// loading.
        /// </summary>
        bool _canRefresh;

        LoadingStateType _fetchProductsStatus;

        /// <summary>
        /// Visible subset, replaced as a whole by RefreshFilter rather than edited in place.
        /// </summary>
        ObservableCollection<MyProductItemViewModel> _productItems;

        /// <summary>
        /// Every loaded product regardless of selection; the filter and the per-item loaders look
        /// items up here.
        /// </summary>
        ObservableCollection<MyProductItemViewModel> _fullProductItems;

        string _friendlyNoProductsMessage;

        string _friendlyNoProductsMessageTablet;

        /// <summary>
        /// Both are set together in the FullProductItems setter, where the show flag is always the
        /// negation of the hide flag.
        /// </summary>
        bool _shouldHideHomeButton, _shouldShowHomeButton;
        #endregion

        #region Constructors
        public MyProductsViewModel(
            IProductsManager productsManager,
            IUserAccountManager accountManager,
            IBillingManager billingManager,
            IDataSizeFormatter dataSizeFormatter,
            IDeviceInfoService deviceInfoService)
        {
            ProductsManager = productsManager;
            AccountManager = accountManager;
            BillingManager = billingManager;
            DataSizeFormatter = dataSizeFormatter;
            DeviceInfoService = deviceInfoService;
            // Set default title
            Title = "My Products";
        }
        #endregion

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "My Products";
        #endregion
        #region Events
        public event EventHandler ProductsLoaded;
        #endregion

        #region Properties

        protected IProductsManager ProductsManager { get; }

        protected IUserAccountManager AccountManager { get; }

        protected IBillingManager BillingManager { get; }

        protected IDataSizeFormatter DataSizeFormatter { get; }

        protected IDeviceInfoService DeviceInfoService { get; }

        /// <summary>
        /// Starts true, so before the first successful load the view reports no products.
        /// </summary>
        bool _noProducts = true;

        public bool CanRefresh
        {
            get { return _canRefresh; }
            set { SetProperty(ref _canRefresh, value); }
        }

        /// <summary>
        /// Decides whether load errors surface as popups; when false, failures only update lists
        /// and status.
        /// </summary>
        public bool InForeGround { get; set; }

        public bool NoProducts
        {
            get { return _noProducts; }
            set { SetProperty(ref _noProducts, value); }
        }

        public LoadingStateType FetchProductsStatus
        {
            get { return _fetchProductsStatus; }
            set { SetProperty(ref _fetchProductsStatus, value); }
        }

        /// <summary>
        /// Computed from two notifying properties but raises no change of its own, so the loader
        /// raises it explicitly after updating status.
        /// </summary>
        public bool LoadedAndHasProducts =>
            FetchProductsStatus == LoadingStateType.CompletedSuccess &&
            !NoProducts;


        public ObservableCollection<MyProductItemViewModel> ProductItems
        {
            get { return _productItems; }
            set { SetProperty(ref _productItems, value); }
        }

        public ObservableCollection<MyProductItemViewModel> FullProductItems
        {
            get { return _fullProductItems; }
            set
            {
                // SetProperty returns false when the same reference is assigned again, so this
                // block runs only for a new collection; a new empty collection still counts as a
                // change.
                if (SetProperty(ref _fullProductItems, value))
                {
                    MobileProductsCount = FullProductItems.Count(p => p.ProductType == ProductType.Mobile);

                    // Home covers three types: FixedLineLookALike, FixedLine and ISP.
                    HomeProductsCount = FullProductItems.Count(
                        p => p.ProductType == ProductType.FixedLineLookALike
                        || p.ProductType == ProductType.FixedLine
                        || p.ProductType == ProductType.ISP);
                    // Example: 2 mobile and 1 home product hide the button because mobile products
                    // exist; 0 mobile and 1 home show it; 0 and 0 hide it.
                    ShouldHideHomeButton = HomeProductsCount == 0 || MobileProductsCount > 0;
                    ShouldShowHomeButton = !ShouldHideHomeButton;
                    // The word "mobile " is inserted only when home products exist; a missing
                    // profile leaves the name blank, because a null string concatenates as empty.
                    FriendlyNoProductsMessage = "Hi " + SettingsManager.GetProfile()?.FirstName + ", we see you don’t have any " 
                        + (HomeProductsCount > 0 ? "mobile " : "") + "products yet.";
                    FriendlyNoProductsMessageTablet = "Hi " + SettingsManager.GetProfile()?.FirstName + ", we see you don’t have any "
                        + (HomeProductsCount > 0 ? "mobile " : "") + "products yet.";

                    // Starts resource and balance loading for every item; Execute does not wait
                    // for the async command, so RefreshFilter runs while those loads are still in
                    // flight.
                    GetItemDataCommand.Execute();
                    RefreshFilter();
                }
            }
        }

        public string FriendlyNoProductsMessage
        {
            get { return _friendlyNoProductsMessage; }
            set { SetProperty(ref _friendlyNoProductsMessage, value); }
        }

        public string FriendlyNoProductsMessageTablet
        {
            get { return _friendlyNoProductsMessageTablet; }
            set { SetProperty(ref _friendlyNoProductsMessageTablet, value); }
        }

        public bool ShouldHideHomeButton
        {
            get { return _shouldHideHomeButton; }
            set { SetProperty(ref _shouldHideHomeButton, value); }
        }

        public bool ShouldShowHomeButton
        {
            get { return _shouldShowHomeButton; }
            set { SetProperty(ref _shouldShowHomeButton, value); }
        }

        #region TabBar
        /// <summary>
        /// -1 means no tab selected; the selection setters set 0 for the mobile tab and 1 for the
        /// home tab on mobile devices.
        /// </summary>
        int _selectedTabIndex = -1;
        public int SelectedTabIndex
        {
            get { return _selectedTabIndex; }
            set { SetProperty(ref _selectedTabIndex, value); }
        }
        #endregion

        bool _mobileIsSelected, _homeIsSelected;

        public bool MobileIsSelected
        {
            get { return _mobileIsSelected; }
            set
            {
                // On mobile devices the flags mirror each other: this setter writes the opposite
                // to HomeIsSelected, whose setter writes back the value already stored here, which
                // SetProperty ignores, so recursion stops after one hop. Trace: Mobile set true
                // while Home is true → Home becomes false → its setter assigns Mobile = true (no
                // change) and refreshes → back here the tab index becomes 0 and the filter
                // refreshes again.
                if (SetProperty(ref _mobileIsSelected, value))
                {
                    if (DeviceInfoService.IsMobile)
                    {
                        HomeIsSelected = !value;
                        if (value)
                        {
                            SelectedTabIndex = 0;
                        }
                    }

                    RefreshFilter();
                }
            }
        }
        public bool HomeIsSelected
        {
            get { return _homeIsSelected; }
            set
            {
                // Same mirroring as MobileIsSelected, choosing tab index 1; on other devices both
                // flags may be on, or both off, at once.
                if (SetProperty(ref _homeIsSelected, value))
                {
                    if (DeviceInfoService.IsMobile)
                    {
                        MobileIsSelected = !value;
                        if (value)
                        {
                            SelectedTabIndex = 1;
                        }
                    }

                    RefreshFilter();
                }
            }
        }

        IMvxCommand _showHomeCommand;
        public IMvxCommand ShowHomeCommand => _showHomeCommand ??
                                                         (_showHomeCommand = new MvxCommand(() =>
                                                         {
                                                             // On mobile devices this assignment already clears
                                                             // MobileIsSelected, so the next line is a no-op
                                                             // there; on other devices the next line is what
                                                             // deselects the mobile group.
                                                             HomeIsSelected = true;
                                                             MobileIsSelected = false;
                                                         }));



        IMvxCommand _refreshProductsCommand;
        public IMvxCommand RefreshProductsCommand => _refreshProductsCommand ??
                                                         (_refreshProductsCommand = new MvxAsyncCommand(async () =>
                                                         {
                                                             // Pulls made while a load is running are dropped,
                                                             // not queued.
                                                             if (!CanRefresh)
                                                             {
                                                                 return;
                                                             }
                                                             // Drops the in-memory cache entry under the
                                                             // associated-services key before reloading, so the
                                                             // next read under that key is not served from that
                                                             // cache.
                                                             await BlobCache.InMemory.Invalidate(Constants.CacheConstants.GetCustomerAssociatedServices);
                                                             await LoadCustomerProductsAsync();
                                                         }));

        IMvxAsyncCommand _getItemDataCommand;
        
        public IMvxAsyncCommand GetItemDataCommand =>
            _getItemDataCommand ??
            (_getItemDataCommand = new MvxAsyncCommand (async() => {
            try {
            // Keeps RefreshProductsCommand inert until the per-item loads below finish.
            CanRefresh = false;
            var tasks = new List<Task>();
            foreach (var item in FullProductItems) {
            // Two concurrent tasks per item, one for its usage resource and one for its balance;
            // each loader catches its own exceptions and records the outcome on the item.
            tasks.Add(LoadNearestOrDoneResourceAsync(item.ProductType, item.PhoneNumber, item.CustomerId, item.BanNumber, item.ProductId));
            tasks.Add(LoadProductBalancesAsync(item.PhoneNumber, item.ProductType));
            }

            // Because of ConfigureAwait(false), the rest of this command, including the CanRefresh
            // and IsBusy updates, may run on a thread-pool thread.
            await Task.Run(() => Task.WhenAll(tasks)).ConfigureAwait(false);

                // Re-enabled only on this path, after WhenAll completes without throwing.
                CanRefresh = true;
            } catch (NotConnectedException) {
            } catch (NotLoggedInException) {
            LoginSessionExpiredCommand.Execute ();
            } catch (WebServiceException) {
            } catch (Exception) {
            } finally {
            // Clears the busy indicator however the command ends.
            IsBusy = false;
            }
            }));

        IMvxCommand _toggleMobileCommand;
        public IMvxCommand ToggleMobileCommand => _toggleMobileCommand ??
                                                          (_toggleMobileCommand = new MvxCommand(() =>
                                                          {
                                                              // On mobile devices this also flips HomeIsSelected
                                                              // through the setter's mirroring.
                                                              MobileIsSelected = !MobileIsSelected;
                                                          }));

        IMvxCommand _toggleHomeCommand;
        public IMvxCommand ToggleHomeCommand => _toggleHomeCommand ??
                                                          (_toggleHomeCommand = new MvxCommand(() =>
                                                          {
                                                              HomeIsSelected = !HomeIsSelected;
                                                          }));




        #endregion

        #region Methods

        public async Task Init()
        {
            // Runs the whole load on a thread-pool thread, so the property setters it touches
            // raise their notifications from there.
            await Task.Run(LoadCustomerProductsAsync).ConfigureAwait(false);
        }

        public void ResetViewModel()
        {
            // Goes through the FullProductItems setter: counts drop to zero, the item-data command
            // runs over nothing and the visible list is emptied.
            FullProductItems = new ObservableCollection<MyProductItemViewModel>();
        }

        /// <summary>
        /// Builds a new collection, so bound views receive one replacement. With both flags set,
        /// mobile items come first and home items follow, each group in loaded order.
        /// </summary>
        public void RefreshFilter()
        {
            var filtered = new ObservableCollection<MyProductItemViewModel>();
            if (MobileIsSelected)
            {
                filtered.AddRange(FullProductItems.Where(x => x.ProductType == ProductType.Mobile));
            }
            if (HomeIsSelected)
            {
                filtered.AddRange(FullProductItems.Where(x => x.ProductType == ProductType.FixedLine ||
                                                              x.ProductType == ProductType.FixedLineLookALike ||
                                                              x.ProductType == ProductType.ISP));
            }

            // Only on non-mobile devices does an empty selection mean every product, sorted by
            // ProductType enum order; on mobile devices it yields an empty list.
            if (!DeviceInfoService.IsMobile && !MobileIsSelected && !HomeIsSelected)
            {
                filtered.AddRange(FullProductItems.OrderBy(x => x.ProductType));
            }

            ProductItems = filtered;
        }

        /// <summary>
        /// Loads all customer Products
        /// </summary>
        public async Task LoadCustomerProductsAsync()
        {
            try
            {
                CanRefresh = false;
                FetchProductsStatus = LoadingStateType.Fetching;

                // Get products
                var services = await AccountManager.GetAssociatedServicesAsync(nameof(MyProductsViewModel), nameof(LoadCustomerProductsAsync));
                // Two sequential calls, services first and then product details built from them; a
                // failure in either lands in the catch blocks below.
                var productDetailsResponse = await ProductsManager.GetAssociatedProductsAsync(services);
                // Present products
                FullProductItems = new ObservableCollection<MyProductItemViewModel>(productDetailsResponse);
                if (DeviceInfoService.IsMobile)
                {
                    // The mobile tab wins when both groups exist.
                    if (MobileProductsCount > 0)
                    {
                        MobileIsSelected = true;
                    }
                    else if (HomeProductsCount > 0)
                    {
                        HomeIsSelected = true;
                    }
                    else
                    {
                        // Writes the backing fields directly, because on a mobile device setting
                        // either flag false through its setter turns the other one on.
                        _mobileIsSelected = false;
                        _homeIsSelected = false;
                        SelectedTabIndex = -1;
                    }
                }

                NoProducts = FullProductItems == null || !FullProductItems.Any();
                FetchProductsStatus = LoadingStateType.CompletedSuccess;
                // Raised by hand after both of its inputs have been updated.
                RaisePropertyChanged(() => LoadedAndHasProducts);

                // Raised only on success, with null event arguments.
                ProductsLoaded?.Invoke(this, null);
            }
            catch (NotConnectedException)
            {
                if (InForeGround)
                {
                    ShowNotConnectedModalPopup();
                }
                // Reset to an empty list so stale products disappear; this reruns the setter and
                // the filter.
                FullProductItems = new ObservableCollection<MyProductItemViewModel>();
                FetchProductsStatus = LoadingStateType.CompletedFailed;
                RaisePropertyChanged(() => LoadedAndHasProducts);
            }
            catch (NotLoggedInException)
            {
                // Hands off to the session-expiry flow without touching lists or status, so
                // FetchProductsStatus stays Fetching and CanRefresh stays false.
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException e)
            {
                if (InForeGround)
                {
                    ShowWebServiceErrorModalPopup(e);
                }

                FullProductItems = new ObservableCollection<MyProductItemViewModel>();
                FetchProductsStatus = LoadingStateType.CompletedFailed;
                RaisePropertyChanged(() => LoadedAndHasProducts);
            }
            catch (Exception e)
            {
                if (InForeGround)
                {
                    ShowGenericErrorModalPopup(e);
                }

                FullProductItems = new ObservableCollection<MyProductItemViewModel>();
                FetchProductsStatus = LoadingStateType.CompletedFailed;
                RaisePropertyChanged(() => LoadedAndHasProducts);
            }
        }

        /// <summary>
        /// Gets the balances for the specified phone number, ordered by rank
        /// </summary>
        /// <returns>The balances, or an empty collection on failure.</returns>
        /// <param name="phoneNumber">Phone number.</param>
        public async Task<ObservableCollection<GetBalanceResponse.Balance>> GetProductBalancesAsync(string phoneNumber)
        {
            try
            {
                    var balanceResponse =
                    await BillingManager.GetBalanceAsync(phoneNumber, nameof(MyProductsViewModel));
                // Sorted ascending by Rank; the inner ObservableCollection only wraps the
                // response's list before OrderBy.
                return new ObservableCollection<GetBalanceResponse.Balance>(new ObservableCollection<GetBalanceResponse.Balance>(balanceResponse.Balances).OrderBy(a => a.Rank));
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
                return new ObservableCollection<GetBalanceResponse.Balance>();
            }
            catch (Exception)
            {
                // Any other failure, including a null response or null Balances, yields an empty
                // collection, so callers never receive null.
                return new ObservableCollection<GetBalanceResponse.Balance>();
            }
        }

        public async Task LoadProductBalancesAsync(string phoneNumber, ProductType productType)
        {
            // Looks the item up by phone number, so when several items share a number only the
            // first is updated; an item no longer in the list is skipped.
            var product = FullProductItems.FirstOrDefault(x => x.PhoneNumber == phoneNumber);

            if (product == null)
            {
                return;
            }

            // Balances are fetched only for mobile products; other types are just marked complete,
            // keeping whatever Balances they already hold.
            if (productType.Equals(ProductType.Mobile))
            {
                try
                {
                    product.FetchingBillingStatus = LoadingStateType.Fetching;
                    var balanceResponse =
                        await BillingManager.GetBalanceAsync(phoneNumber, nameof(MyProductsViewModel));
                    product.Balances = new ObservableCollection<GetBalanceResponse.Balance>((new ObservableCollection<GetBalanceResponse.Balance>(balanceResponse.Balances).OrderBy(a => a.Rank)).ToList());
                    product.FetchingBillingStatus = LoadingStateType.CompletedSuccess;
                }
                catch (NotLoggedInException)
                {
                    // Leaves FetchingBillingStatus at Fetching.
                    LoginSessionExpiredCommand.Execute();
                }
                catch (Exception)
                {
                    product.Balances = new ObservableCollection<GetBalanceResponse.Balance>();
                    product.FetchingBillingStatus = LoadingStateType.CompletedFailed;
                }
            }
            else
            {
                product.FetchingBillingStatus = LoadingStateType.CompletedSuccess;
            }
        }

        /// <summary>
        /// Loads the nearest or done resource async.
        /// </summary>
        /// <returns>The nearest or done resource async.</returns>
        /// <param name="productType">Product type.</param>
        /// <param name="phoneNumber">Phone number.</param>
        public async Task LoadNearestOrDoneResourceAsync(ProductType productType, string phoneNumber,
                                                        string customerId, string banNumber, string productId)
        {
            var product = FullProductItems.FirstOrDefault(x => x.PhoneNumber == phoneNumber);

            if (product == null)
            {
                return;
            }

            try
            {
                product.FetchingResourseStatus = LoadingStateType.Fetching;

                // Get resources
                var response = await ProductsManager.GetNearestUseOrDoneResourceAsync(productType, phoneNumber,
                    nameof(MyProductsViewModel), customerId, banNumber, productId);

                // Marked complete before the response is mapped, so a null response still counts
                // as success but sets HasNoFreeResources.
                product.FetchingResourseStatus = LoadingStateType.CompletedSuccess;

                if (response != null)
                {
                    // ToUpper makes the match case-insensitive, and a null Measure falls through
                    // to the raw-copy branch. Minute and second amounts both end up under the
                    // MINUTES label.
                    if (response.Measure?.ToUpper() == "MINUTES" || response.Measure?.ToUpper() == "SECONDS")
                    {
                        product.TotalAmount = DataSizeFormatter.GetFormattedMinutesAndSeconds(response.TotalAmount, response.Measure, 2);
                        product.RemainingAmount = DataSizeFormatter.GetFormattedMinutesAndSeconds(response.RemainingAmount, response.Measure.ToUpper(), 2);
                        product.Measure = "MINUTES";
                    }
                    else if (response.Measure?.ToUpper() == "BYTES")
                    {
                        // The unit is picked from the remaining amount and reused for the total,
                        // so both figures are shown in the same unit.
                        var dataSizes = DataSizeFormatter.GetLargestUnitOfMeasurement(response.RemainingAmount, 0);
                        product.Measure = dataSizes.ToString();
                        product.TotalAmount = DataSizeFormatter.GetFormattedDataSize(response.TotalAmount, 1, dataSizes);
                        product.RemainingAmount = DataSizeFormatter.GetFormattedDataSize(response.RemainingAmount, 1, dataSizes);
                    } else {
                        // Any other measure is copied through unformatted.
                        product.TotalAmount = response.TotalAmount;
                        product.RemainingAmount = response.RemainingAmount;
                        product.Measure = response.Measure;
                    }
                    // These fields are copied whatever the measure.
                    product.UsedAmount = response.UsedAmount;
                    product.Count = response.Count;
                    product.ExpiryDate = response.ExpiryDate;
                    product.IsUnlimited = response.IsUnlimited;
                    product.HasNoFreeResources = response.HasNoResources;
                }
                else
                {
                    product.HasNoFreeResources = true;
                }
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (Exception)
            {
                // On failure the item shows as having no free resources, and its resource status
                // is marked failed.
                product.HasNoFreeResources = true;
                product.FetchingResourseStatus = LoadingStateType.CompletedFailed;
            }
        }

        /// <summary>
        /// Gets the email address for product by product id async
        /// </summary>
        /// <param name="productId"></param>
        public async Task<string> GetProductEmailAddressAsync(string productId)
        {
            // Cleared in the finally block whether the call succeeds or fails.
            IsBusy = true;

            try
            {
                // Because of ConfigureAwait(false), the finally block may run on a thread-pool
                // thread.
                return await ProductsManager.GetProductEmailAddressAsync(productId, nameof(MyProductsViewModel))
                    .ConfigureAwait(false);
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
                // An empty string is what callers get on any failure.
                return string.Empty;
            }
            catch (Exception e)
            {
                // Only the message is traced; the exception itself is swallowed.
                Mvx.Trace(e.Message);
                return string.Empty;
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion
    }
}
