/*
 * Builds a personal product dashboard. It gathers free-allowance totals and usage-history figures
 * for one product, then hands them to three child view models for voice, data and SMS. Init stores
 * the navigation details, and Start then awaits LoadPageDataAsync. That method may first switch
 * the page to the stored mobile number, then fills the shared voice, data, SMS and wifi resource
 * models from the products and billing managers according to ProductType. Only after loading
 * finishes are those models serialized to JSON and passed as request parameters to the children,
 * so each child receives a snapshot rather than a live object. Failures become a login-expiry
 * command or a popup, and popups appear only while InForeGround is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Akavache;

namespace ZentaNo.ViewModels
{
    public class PersonalDashboardContainerViewModel : MyProductsBaseViewModel
    {
        /// <summary>
        /// Returns a fixed string that does not vary with the product being shown.
        /// </summary>
        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Personal Dashboard | My Products";
            }
        }

        /// <summary>
        /// Supplies free resources, account details, the product e-mail address, subscription
        /// details and ISP usage. Each call passes a fixed tag string as its last argument.
        /// </summary>
        protected IProductsManager ProductsManager { get; }

        /// <summary>
        /// Used only for the billing usage history summary requested in
        /// LoadUsageHistoryDetailAsync.
        /// </summary>
        protected IBillingManager BillingManager { get; }

        /// <summary>
        /// Turns raw minute, second and byte amounts into display values, and picks the largest
        /// unit for a byte count when labelling data amounts.
        /// </summary>
        protected IDataSizeFormatter DataSizeFormatter { get; }

        protected IUserAccountManager UserAccountManager { get; }

        /// <summary>
        /// Set by Init and possibly replaced by GetSubscriptionDetailsAsync. Start serializes
        /// whichever object is current into every child request.
        /// </summary>
        public ProductDashboardNavigation _productDetail;
        /// <summary>
        /// These four models hold the state shared by the loaders. LoadFreeResourcesAsync fills
        /// totals and bundles, LoadUsageHistoryDetailAsync attaches UsageHistory, and Start
        /// serializes voice, data and SMS into the child requests. Some branches replace a model
        /// with a new instance instead of mutating it, so usage history must be attached
        /// afterwards. The call order in LoadPageDataAsync provides this.
        /// </summary>
        BaseResourceModel _voiceResourcesModel = new BaseResourceModel();
        BaseResourceModel _wifiResourcesModel = new BaseResourceModel();
        BaseResourceModel _dataResourcesModel = new BaseResourceModel();
        BaseResourceModel _smsResourcesModel = new BaseResourceModel();

        /// <summary>
        /// While false, connection, web-service and generic failures are swallowed without a popup.
        /// As an auto-property it starts false until the view sets it.
        /// </summary>
        public bool InForeGround { get; set; }  // Needed to turn off error on resume

        bool _isEligibleToUpgrade;
        /// <summary>
        /// Set only in LoadPageDataAsync. It stays false when the eligibility check is skipped or
        /// account details come back null.
        /// </summary>
        public bool IsEligibleToUpgrade
        {
            get
            {
                return _isEligibleToUpgrade;
            }
            set
            {
                SetProperty(ref _isEligibleToUpgrade, value);
            }
        }

        /// <summary>
        /// Raised once in Start after all three child view models have been created, not only the
        /// voice one, so handlers can read VoiceVM, DataVM and SmsVM.
        /// </summary>
        public event EventHandler VoiceVMDataLoaded;
        bool _isViewLoading;
        /// <summary>
        /// Not set in this class. Start reads it and leaves IsBusy true while it is true.
        /// </summary>
        public bool IsViewLoading
        {
            get
            {
                return _isViewLoading;
            }
            set
            {
                SetProperty(ref _isViewLoading, value);
            }
        }

        bool _isViewLoaded;
        /// <summary>
        /// Set true only at the end of Start, after the child view models exist.
        /// </summary>
        public bool IsViewLoaded
        {
            get
            {
                return _isViewLoaded;
            }
            set
            {
                SetProperty(ref _isViewLoaded, value);
            }
        }

        /// <summary>
        /// Evaluated once when the instance is created. The loading methods call
        /// Utilities.IsLoggedIn() afresh instead of reading this field, so the two can disagree.
        /// </summary>
        public bool IsLoggedIn = ZentaNo.Helpers.Utilities.IsLoggedIn();

        /// <summary>
        /// Holds the e-mail address fetched for an ISP product, used as the account name for the
        /// internet usage query. It is empty when that lookup failed.
        /// </summary>
        string _ispAccessUsername;

        /// <summary>
        /// Assigned only in Start, after the page load has been awaited, so these stay null until
        /// then.
        /// </summary>
        public PersonalDashboardVoiceViewModel VoiceVM { get; private set; }
        public PersonalDashboardDataViewModel DataVM { get; private set; }
        public PersonalDashboardSmsViewModel SmsVM { get; private set; }

        /// <summary>
        /// Dependencies arrive through MvvmCross constructor injection. No data is loaded here; all
        /// loading happens in Start.
        /// </summary>
        public PersonalDashboardContainerViewModel(IProductsManager productsManager, IBillingManager billingManager, 
                                                   IDataSizeFormatter dataSizeFormatter, IUserAccountManager userAccountManager)
        {
            ProductsManager = productsManager;
            BillingManager = billingManager;
            DataSizeFormatter = dataSizeFormatter;
            UserAccountManager = userAccountManager;
        }

        /// <summary>
        /// Must run before Start, which reads _productDetail and the product counts. MvvmCross
        /// calls Init with the navigation parameters before Start.
        /// </summary>
        public void Init(ProductDashboardNavigation productDetail)
        {
            MobileProductsCount = productDetail.MobileProductsCount;
            HomeProductsCount = productDetail.HomeProductsCount;
            Title = productDetail.FriendlyName;
            _productDetail = productDetail;
        }

        public override async void Start()
        {
			base.Start();
			// IsBusy goes true before any loading and is cleared only at the end of this method,
			// so the busy state covers the whole sequence.
			IsBusy = true;

            try
            {
                // Resets the in-memory cache flag under the key products:refreshbundles to false.
                // Any failure writing it is ignored so it cannot stop the page load.
                await BlobCache.InMemory.InsertObject<bool>("products:refreshbundles", false).GetAwaiter();
            }
            catch (Exception e)
            {
                
            }

            // Must finish before the requests below are built, because the serialized resource
            // models and _productDetail are captured at that moment. LoadPageDataAsync handles its
            // own exceptions.
            await LoadPageDataAsync();

            // Init the Vm's
            IMvxViewModelLoader viewModelLoader = Mvx.Resolve<IMvxViewModelLoader>();
            MvxViewModelRequest request;

            request = MvxViewModelRequest.GetDefaultRequest(typeof(PersonalDashboardDataViewModel));
            request.ParameterValues = new Dictionary<string, string>();
            request.ParameterValues.Add("dataResourceModel", JsonConvert.SerializeObject(_dataResourcesModel));
            request.ParameterValues.Add("productDetail", JsonConvert.SerializeObject(_productDetail));
            // The as cast leaves DataVM null if the loader returns a different type; the same
            // applies to VoiceVM and SmsVM below.
            DataVM = viewModelLoader.LoadViewModel(request, null) as PersonalDashboardDataViewModel;

            request = MvxViewModelRequest.GetDefaultRequest(typeof(PersonalDashboardVoiceViewModel));
            request.ParameterValues = new Dictionary<string, string>();
            request.ParameterValues.Add("voiceResourceModel", JsonConvert.SerializeObject(_voiceResourcesModel));
            request.ParameterValues.Add("productDetail", JsonConvert.SerializeObject(_productDetail));
            VoiceVM = viewModelLoader.LoadViewModel(request, null) as PersonalDashboardVoiceViewModel;

            request = MvxViewModelRequest.GetDefaultRequest(typeof(PersonalDashboardSmsViewModel));
            request.ParameterValues = new Dictionary<string, string>();
            request.ParameterValues.Add("smsResourceModel", JsonConvert.SerializeObject(_smsResourcesModel));
            request.ParameterValues.Add("productDetail", JsonConvert.SerializeObject(_productDetail));
            SmsVM = viewModelLoader.LoadViewModel(request, null) as PersonalDashboardSmsViewModel;

            // Fired only after all three children exist.
            VoiceVMDataLoaded?.Invoke(this, EventArgs.Empty);

            IsViewLoaded = true;
            // IsBusy stays true while IsViewLoading is true; this method does not come back to
            // clear it.
            if (!IsViewLoading)
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns the product's e-mail address, or an empty string on any failure. A lost session
        /// also runs LoginSessionExpiredCommand. Callers therefore never receive an exception from
        /// this method.
        /// </summary>
        public async Task<string> GetProductEmailAddressAsync(string productId)
		{
			try
			{
				return await ProductsManager.GetProductEmailAddressAsync(productId, "MyProductsViewModel").ConfigureAwait(false);
			}
			catch (NotLoggedInException ex)
			{
				LoginSessionExpiredCommand.Execute();
				return string.Empty;
			}
			catch (Exception ex)
			{
				Mvx.Trace(ex.Message);
				return string.Empty;
			}
		}

        /// <summary>
        /// Runs the loaders in a fixed order. Subscription details come first because they may
        /// switch ProductType, PlanNumber and _productDetail to the stored mobile number. Free
        /// resources, the upgrade check and usage history follow. Any exception ends the sequence
        /// and is mapped to a popup or command here, so a failure while loading free resources also
        /// skips usage history.
        /// </summary>
        public async Task LoadPageDataAsync()
        {
            // Get the Non Metered Free Resources
            try
            {
                await GetSubscriptionDetailsAsync();
                await LoadFreeResourcesAsync();

                // Check if eligible to upgrade
                if (this.ProductId != null && this.PlanType != PlanType.Prepaid && this.PlanType != PlanType.Unknown && this.ProductType != ProductType.ISP)
                {
                    AccountDetailsModel accountDetailsModel = await this.ProductsManager.GetAccountDetailsAsync(this.ProductId, "PersonalDashboardContainerViewModel").ConfigureAwait(false);
                    if (accountDetailsModel != null)
                    {
                        // Eligible only when the renewal date is strictly before today. A renewal
                        // date of today or later leaves the flag false.
                        this.IsEligibleToUpgrade = accountDetailsModel.RenewalDate < DateTime.Today;
                    }
                }

                // Usage history is fetched when GetONNET() is false, or whenever the user is
                // logged in regardless of GetONNET().
                if (!SettingsManager.GetONNET() || ZentaNo.Helpers.Utilities.IsLoggedIn())
                {
                    // Get the metered data
                    await LoadUsageHistoryDetailAsync();
                }
            }
            catch (NotConnectedException ncex)
            {
                // A lost connection shows a popup only in the foreground; otherwise it is dropped
                // silently.
                if (this.InForeGround)
                {
                    ShowNotConnectedModalPopup();
                }
            }
            catch (NotLoggedInException eex)
            {
                // A login expiry always runs the command, in the foreground or not.
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException wsex)
            {
                if (this.InForeGround)
                {
                    ShowWebServiceErrorModalPopup(wsex);
                }
            }
            catch (Exception ex)
            {
                if (this.InForeGround)
                {
                    ShowGenericErrorModalPopup(ex, null);
                }
            }
        }

        /// <summary>
        /// Chooses a source by ProductType. Mobile and fixed-line look-alike products read one
        /// free-resource list and split it by service name. Fixed-line products receive a
        /// ready-made voice model, and ISP products a ready-made data model. Any other type leaves
        /// every model untouched.
        /// </summary>
        public async Task LoadFreeResourcesAsync()
        {
            // Voice and broadband - only call for active-ness
            if (this.ProductType == ProductType.Mobile || this.ProductType == ProductType.FixedLineLookALike)
            {
                // One call returns every allowance. The filters below compare upper-cased service
                // names, so matching ignores case.
                var freeResources = await ProductsManager.GetFreeResourcesAsync(PlanNumber, "PersonalDashboardContainerViewModel").ConfigureAwait(false);

                // voiceResources stays a deferred LINQ query, so each later Where, Any and Select
                // walks freeResources again.
                var voiceResources = freeResources.Where(s => s.Service.ToUpper() == "VOICE/VIDEO");
                if (voiceResources.FirstOrDefault() != null)
                {
                    double totalLeft = 0;
                    double totalUsed = 0;
                    // The combined voice totals are always expressed in minutes.
                    string totalUnitOfMeasurement = "MINUTES";

                    // Normalise minutes & seconds into mints
                    List<GetFreeResourceModel> minuteResources = voiceResources.Where(x => x.SubscriberFreeResource.Measure.ToUpper() == "MINUTES").ToList();
                    // Voice resources measured in anything other than minutes or seconds are left
                    // out of the totals, but still appear as bundles below.
                    List<GetFreeResourceModel> secondResources = voiceResources.Where(x => x.SubscriberFreeResource.Measure.ToUpper() == "SECONDS").ToList();
                    if (minuteResources != null && minuteResources.Count > 0)
                    {
                        totalLeft = minuteResources.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount);
                        totalUsed = minuteResources.Sum(a => a.SubscriberFreeResource.UsedAmount);
                    }
                    if (secondResources != null && secondResources.Count > 0)
                    {
                        // Seconds are divided by 60 and added to the minute totals. For example,
                        // 30 remaining minutes plus 120 remaining seconds gives totalLeft 32.
                        totalLeft += secondResources.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount) / 60;
                        totalUsed += secondResources.Sum(a => a.SubscriberFreeResource.UsedAmount) / 60;
                    }

                    // The total is rebuilt as remaining plus used, because each resource supplies
                    // only those two figures.
                    _voiceResourcesModel.TotalAmount = this.DataSizeFormatter.GetFormattedMinutesAndSeconds((totalLeft + totalUsed), totalUnitOfMeasurement);
                    _voiceResourcesModel.UsedAmount = this.DataSizeFormatter.GetFormattedMinutesAndSeconds(totalUsed, totalUnitOfMeasurement);
                    _voiceResourcesModel.LeftAmount = this.DataSizeFormatter.GetFormattedMinutesAndSeconds(totalLeft, totalUnitOfMeasurement);
                    // A single unlimited voice allowance marks the whole voice model unlimited.
                    _voiceResourcesModel.IsUnlimited = (voiceResources.Any( a => a.SubscriberFreeResource.IsUnlimited));
                    _voiceResourcesModel.UnitOfMeasureForTotalAmount = "MINS";
                    _voiceResourcesModel.UnitOfMeasureForUsedAmount = "MINS";
                    _voiceResourcesModel.UnitOfMeasureForLeftAmount = "MINS";
                    // Each bundle is formatted using its own Measure, not the combined minutes.
                    // PercentAvailable is the floored percentage of remaining over remaining plus
                    // used.
                    _voiceResourcesModel.Bundles = new System.Collections.ObjectModel.ObservableCollection<BundleModel>(voiceResources.Select(a => new BundleModel()
                    {
                        BundleName = a.SubscriberFreeResource.TypeName,
                        ExpiryDate = a.SubscriberFreeResource.ExpiryDate,
                        TotalAmount = this.DataSizeFormatter.GetFormattedMinutesAndSeconds(a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount, a.SubscriberFreeResource.Measure),
                        UsedAmount = this.DataSizeFormatter.GetFormattedMinutesAndSeconds(a.SubscriberFreeResource.UsedAmount, a.SubscriberFreeResource.Measure),
                        LeftAmount = this.DataSizeFormatter.GetFormattedMinutesAndSeconds(a.SubscriberFreeResource.TotalRemainingAmount, a.SubscriberFreeResource.Measure),
                        FriendlyExpiryDateString = "Expires: " + String.Format("{0:dd/MM/yyyy}", a.SubscriberFreeResource.ExpiryDate),
                        UnitOfMeasureForTotalAmount = "MINUTES",
                        UnitOfMeasureForLeftAmount = "MINUTES",
                        UnitOfMeasureForUsedAmount = "MINUTES",
                        PercentAvailable = (int)Math.Floor(((a.SubscriberFreeResource.TotalRemainingAmount / (a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount)) * 100)),
                        IsUnlimited = a.SubscriberFreeResource.IsUnlimited,
                        UsageString = a.SubscriberFreeResource.UsageString
                    }));
                }

                // Create the free resources list that does not include excluded APN BDA packages
                List<GetFreeResourceModel> gprsResources = freeResources.Where(s => s.Service.ToUpper() == "GPRS").ToList();
                // Data allowances whose Type equals one of these codes are dropped before totals
                // and bundles are built.
                List<string> excluded = new List<string>() { "5124", "5749", "5135", "5136", "5149", "5177" };
                // Matching is an exact string comparison against Type.
                gprsResources.RemoveAll(x => excluded.Any(y => y.Equals(x.SubscriberFreeResource.Type)));

                // Assume same units for all bundles, and combine
                if (gprsResources.FirstOrDefault() != null)
                {
                    // The totals add every remaining data bundle into one amount and take the unit
                    // from the first bundle. They are only meaningful when all bundles share that
                    // unit.
                    double totalLeft = gprsResources.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount);
                    double totalUsed = gprsResources.Sum(a => a.SubscriberFreeResource.UsedAmount);
                    string totalUnitOfMeasurement = gprsResources.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper();

                    // A new model replaces the old one instead of being updated.
                    // LoadUsageHistoryDetailAsync runs later and attaches history to this new
                    // instance. The unformatted fields keep the raw sums beside the display
                    // values. For byte measures each unit label comes from
                    // GetLargestUnitOfMeasurement of the same amount being shown, so total, used
                    // and left can carry different units. Other measures reuse the raw Measure
                    // text. Per bundle, total and used are formatted only when the measure is
                    // bytes.
                    _dataResourcesModel = new BaseResourceModel()
                    {
                        TotalAmount = this.DataSizeFormatter.GetFormattedDataSize((totalLeft + totalUsed)),
                        UsedAmount = this.DataSizeFormatter.GetFormattedDataSize(totalUsed),
                        LeftAmount = this.DataSizeFormatter.GetFormattedDataSize(totalLeft),
                        IsUnlimited = gprsResources.Any(a => a.SubscriberFreeResource.IsUnlimited),
                        UnFormattedTotalAmount = (totalLeft + totalUsed),
                        UnFormattedLeftAmount = totalLeft,
                        UnFormattedUsedAmount = totalUsed,
                        UnitOfMeasureForTotalAmount = gprsResources.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper() == "BYTES"
                            ? this.DataSizeFormatter.GetLargestUnitOfMeasurement((gprsResources.Sum(a => a.SubscriberFreeResource.UsedAmount) + gprsResources.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount))).ToString()
                            : gprsResources.FirstOrDefault().SubscriberFreeResource.Measure,
                        UnitOfMeasureForUsedAmount = gprsResources.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper() == "BYTES"
                            ? this.DataSizeFormatter.GetLargestUnitOfMeasurement(gprsResources.Sum(a => a.SubscriberFreeResource.UsedAmount)).ToString()
                            : gprsResources.FirstOrDefault().SubscriberFreeResource.Measure,
                        UnitOfMeasureForLeftAmount = gprsResources.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper() == "BYTES"
                            ? this.DataSizeFormatter.GetLargestUnitOfMeasurement(gprsResources.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount)).ToString()
                            : gprsResources.FirstOrDefault().SubscriberFreeResource.Measure,
                        Bundles = new System.Collections.ObjectModel.ObservableCollection<BundleModel>(gprsResources.Select(a => new BundleModel()
                        {
                            BundleName = a.SubscriberFreeResource.TypeName,
                            ExpiryDate = a.SubscriberFreeResource.ExpiryDate,
                            TotalAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES" ? this.DataSizeFormatter.GetFormattedDataSize(a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount) : a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount,
                            UsedAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES" ? this.DataSizeFormatter.GetFormattedDataSize(a.SubscriberFreeResource.UsedAmount) : a.SubscriberFreeResource.UsedAmount,
                            LeftAmount = this.DataSizeFormatter.GetFormattedDataSize(a.SubscriberFreeResource.TotalRemainingAmount),
                            FriendlyExpiryDateString = "Expires: " + String.Format("{0:dd/MM/yyyy}", a.SubscriberFreeResource.ExpiryDate),
                            UnitOfMeasureForTotalAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES"
                            ? this.DataSizeFormatter.GetLargestUnitOfMeasurement((a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount)).ToString()
                            : a.SubscriberFreeResource.Measure,
                            UnitOfMeasureForLeftAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES"
                            ? this.DataSizeFormatter.GetLargestUnitOfMeasurement(a.SubscriberFreeResource.TotalRemainingAmount).ToString()
                            : a.SubscriberFreeResource.Measure,
                            UnitOfMeasureForUsedAmount = a.SubscriberFreeResource.Measure.ToUpper() == "BYTES"
                            ? this.DataSizeFormatter.GetLargestUnitOfMeasurement(a.SubscriberFreeResource.UsedAmount).ToString()
                            : a.SubscriberFreeResource.Measure,
                            PercentAvailable = (int)Math.Floor(((a.SubscriberFreeResource.TotalRemainingAmount / (a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount)) * 100)),
                            IsUnlimited = a.SubscriberFreeResource.IsUnlimited, 
                            IsLitVideo = a.SubscriberFreeResource.IsLITVideo,
                            UsageString = a.SubscriberFreeResource.UsageString
                        }))
                    };
                }

                // SMS totals and bundles are copied as raw numbers without formatting, labelled
                // with the first resource's Measure.
                var smsResources = freeResources.Where(s => s.Service.ToUpper() == "SMS/MMS");
                if (smsResources.FirstOrDefault() != null)
                {
                    var totalLeft = smsResources.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount);
                    var totalUsed = smsResources.Sum(a => a.SubscriberFreeResource.UsedAmount);
                    string totalUnitOfMeasurement = smsResources.FirstOrDefault().SubscriberFreeResource.Measure.ToUpper();

                    // Unlike data, the SMS model is updated in place.
                    _smsResourcesModel.TotalAmount = totalLeft + totalUsed;
                    _smsResourcesModel.UsedAmount = totalUsed;
                    _smsResourcesModel.LeftAmount = totalLeft;
                    _smsResourcesModel.IsUnlimited = smsResources.Any(a => a.SubscriberFreeResource.IsUnlimited);
                    _smsResourcesModel.UnitOfMeasureForTotalAmount = smsResources.FirstOrDefault().SubscriberFreeResource.Measure;
                    _smsResourcesModel.UnitOfMeasureForUsedAmount = smsResources.FirstOrDefault().SubscriberFreeResource.Measure;
                    _smsResourcesModel.UnitOfMeasureForLeftAmount = smsResources.FirstOrDefault().SubscriberFreeResource.Measure;
                    _smsResourcesModel.Bundles = new System.Collections.ObjectModel.ObservableCollection<BundleModel>(smsResources.Select(a => new BundleModel()
                    {
                        BundleName = a.SubscriberFreeResource.TypeName,
                        ExpiryDate = a.SubscriberFreeResource.ExpiryDate,
                        TotalAmount = a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount,
                        UsedAmount = a.SubscriberFreeResource.UsedAmount,
                        LeftAmount = a.SubscriberFreeResource.TotalRemainingAmount,
                        FriendlyExpiryDateString = "Expires: " + String.Format("{0:dd/MM/yyyy}", a.SubscriberFreeResource.ExpiryDate),
                        UnitOfMeasureForTotalAmount = a.SubscriberFreeResource.Measure,
                        UnitOfMeasureForLeftAmount = a.SubscriberFreeResource.Measure,
                        UnitOfMeasureForUsedAmount = a.SubscriberFreeResource.Measure,
                        PercentAvailable = (int)Math.Floor(((a.SubscriberFreeResource.TotalRemainingAmount / (a.SubscriberFreeResource.TotalRemainingAmount + a.SubscriberFreeResource.UsedAmount)) * 100)),
                        IsUnlimited = a.SubscriberFreeResource.IsUnlimited,
                        UsageString = a.SubscriberFreeResource.UsageString
                    }));
                }
            }
            else if(ProductType == ProductType.FixedLine)
            {
                // Fixed-line voice is requested by CustomerId and BanNumber instead of a plan
                // number, and the result becomes the whole voice model.
                Task<BaseResourceModel> voiceResourcesAwaitable = null;

                try
                {
                    voiceResourcesAwaitable = this.ProductsManager.GetFixedVoiceFreeResourcesAsync(CustomerId, BanNumber, "PersonalDashboardContainerViewModel");
                    // Awaiting WhenAll on the single task raises its exception here. Reading
                    // Result afterwards does not block, because the task has already completed.
                    await Task.WhenAll(new Task[] { voiceResourcesAwaitable });

                    _voiceResourcesModel = voiceResourcesAwaitable.Result;

                }
                catch (NotLoggedInException nle)
                {
                    // Handled without rethrowing, so the caller carries on with the previous voice
                    // model.
                    LoginSessionExpiredCommand.Execute();
                }
                catch(Exception ex)
                {
                    // An exception carrying exactly this message is swallowed and the voice model
                    // is left as it was. Any other exception is logged and rethrown to
                    // LoadPageDataAsync, whose handlers choose the popup.
                    if(ex.Message != "This is embarrassing! There was an error retrieving your information. Please try again in a few minutes.")
                    {
                        Mvx.Warning("Home dashboard API failed. Ex: " + ex.Message);
                        throw;
                    }

                }
            }
            else if(ProductType == ProductType.ISP)
            {
                try
                {
                    // The product's e-mail address serves as the access name.
                    // GetProductEmailAddressAsync yields an empty string rather than throwing, so
                    // the usage call still runs after a failed lookup.
                    this._ispAccessUsername = await GetProductEmailAddressAsync(this._productDetail.ProductId);
                    // The returned model replaces the data model entirely.
                    this._dataResourcesModel = await ProductsManager.GetPrirodexInternetServiceUsageAsync(this._ispAccessUsername, ServiceName.Email, "PersonalDashboardContainerViewModel");
                }
                catch (NotLoggedInException nle)
                {
                    LoginSessionExpiredCommand.Execute();
                }
                catch (Exception ex)
                {
                    // Unlike the fixed-line branch, every other failure here is logged and
                    // rethrown.
                    Mvx.Warning("Home dashboard API failed. Ex: " + ex.Message);
                    throw;
                }
            }


        }

        /// <summary>
        /// Builds six-month usage charts from billing summaries. Mobile products get voice, data,
        /// SMS and wifi histories, fixed-line products get only voice, and other types get nothing.
        /// Each chart is attached to the matching resource model's UsageHistory, so this must run
        /// after LoadFreeResourcesAsync has replaced any models.
        /// </summary>
        public async Task LoadUsageHistoryDetailAsync()
        {
            try
            {
                // Product type mobile / Internet(which is direct api call)
                if (ProductType == ProductType.Mobile)
                {
                    // The summary list is requested once and then split by upper-cased EventType.
                    var billingUsageSummary = await this.BillingManager.GetBillingUsageHistorySummaryAsync(9, DateTime.Now.AddMonths(-1), BanNumber, PlanNumber, "PersonalDashboardContainerViewModel").ConfigureAwait(false);

                    if (billingUsageSummary != null && billingUsageSummary.Count > 0)
                    {
                        List<BillingUsageSummaryItemModel> voiceUsageSummaries = billingUsageSummary.Where(x => x.EventType.ToUpper() == "VOICE").ToList();
                        if (voiceUsageSummaries != null && voiceUsageSummaries.Count > 0)
                        {
                            var usageHistoryModel = new UsageHistoryDetailViewModel(UsageHistoryType.Voice);

                            // The chart always has six month slots, from six months before now up
                            // to last month. For example, when run in month M the slots are M-6
                            // through M-1, and the current month gets no slot.
                            for (int i = 0; i < 6; i++)
                            {
                                var temp = new UsageHistoryMonthViewModel()
                                {
                                    MonthDate = DateTime.Now.AddMonths(-6 + i)
                                };
                                usageHistoryModel.Months.Add(temp);
                            }

                            foreach (BillingUsageSummaryItemModel month in voiceUsageSummaries)
                            {
                                // Each voice summary writes its CallDuration into the slot with
                                // the same year and month. Months without a summary keep their
                                // default UsageAmount, and a later summary for the same month
                                // overwrites an earlier one.
                                usageHistoryModel.Months.Where(x => x.MonthDate.Year == month.BillMonth.Year && x.MonthDate.Month == month.BillMonth.Month).FirstOrDefault().UsageAmount = month.CallDuration;
                            }
                            _voiceResourcesModel.UsageHistory = usageHistoryModel;
                        }

                        List<BillingUsageSummaryItemModel> dataUsageSummaries = billingUsageSummary.Where(x => x.EventType.ToUpper() == "DATA").ToList();
                        if (dataUsageSummaries != null && dataUsageSummaries.Count > 0)
                        {
                            var usageHistoryModel = new UsageHistoryDetailViewModel(UsageHistoryType.Data);

                            for (int i = 0; i < 6; i++)
                            {
                                var temp = new UsageHistoryMonthViewModel()
                                {
                                    MonthDate = DateTime.Now.AddMonths(-6 + i)
                                };
                                usageHistoryModel.Months.Add(temp);
                            }

                            foreach (BillingUsageSummaryItemModel month in dataUsageSummaries)
                            {
                                // Data history is charted from UsageMb.
                                usageHistoryModel.Months.Where(x => x.MonthDate.Year == month.BillMonth.Year && x.MonthDate.Month == month.BillMonth.Month).FirstOrDefault().UsageAmount = month.UsageMb;
                            }
                            _dataResourcesModel.UsageHistory = usageHistoryModel;
                        }

                        // SMS, SMS/MMS and MMS events all feed one SMS chart, using each summary's
                        // Total.
                        List<BillingUsageSummaryItemModel> smsUsageSummaries = billingUsageSummary.Where(x => x.EventType.ToUpper() == "SMS" || x.EventType.ToUpper() == "SMS/MMS" || x.EventType.ToUpper() == "MMS").ToList();
                        if (smsUsageSummaries != null && smsUsageSummaries.Count > 0)
                        {
                            var usageHistoryModel = new UsageHistoryDetailViewModel(UsageHistoryType.SMS);

                            for (int i = 0; i < 6; i++)
                            {
                                var temp = new UsageHistoryMonthViewModel()
                                {
                                    MonthDate = DateTime.Now.AddMonths(-6 + i)
                                };
                                usageHistoryModel.Months.Add(temp);
                            }

                            foreach (BillingUsageSummaryItemModel month in smsUsageSummaries)
                            {
                                usageHistoryModel.Months.Where(x => x.MonthDate.Year == month.BillMonth.Year && x.MonthDate.Month == month.BillMonth.Month).FirstOrDefault().UsageAmount = month.Total;
                            }
                            _smsResourcesModel.UsageHistory = usageHistoryModel;
                        }

                        List<BillingUsageSummaryItemModel> wifiUsageSummaries = billingUsageSummary.Where(x => x.EventType.ToUpper() == "WIFI").ToList();
                        if (wifiUsageSummaries != null && wifiUsageSummaries.Count > 0)
                        {
                            var usageHistoryModel = new UsageHistoryDetailViewModel(UsageHistoryType.Wifi);

                            for (int i = 0; i < 6; i++)
                            {
                                var temp = new UsageHistoryMonthViewModel()
                                {
                                    MonthDate = DateTime.Now.AddMonths(-6 + i)
                                };
                                usageHistoryModel.Months.Add(temp);
                            }

                            foreach (BillingUsageSummaryItemModel month in wifiUsageSummaries)
                            {
                                // Wifi history also uses UsageMb and is stored on the wifi model.
                                usageHistoryModel.Months.Where(x => x.MonthDate.Year == month.BillMonth.Year
                                && x.MonthDate.Month == month.BillMonth.Month).FirstOrDefault().UsageAmount = month.UsageMb;
                            }
                            _wifiResourcesModel.UsageHistory = usageHistoryModel;
                        }
                    }

                }
                else if (ProductType == ProductType.FixedLine)
                {
                    // Failures of this one request are filtered as in LoadFreeResourcesAsync. A
                    // lost session runs the command and leaves the list null, and the known
                    // message is swallowed. Any other failure is logged and rethrown to the
                    // handlers at the end of this method.
                    List<BillingUsageSummaryItemModel> billingUsageSummary = null;

                    try
                    {

                        billingUsageSummary = await this.BillingManager.GetBillingUsageHistorySummaryAsync(8, DateTime.Now.AddMonths(-1), BanNumber, PlanNumber, "PersonalDashboardContainerViewModel").ConfigureAwait(false);
                    }
                    catch (NotLoggedInException nle)
                    {
                        LoginSessionExpiredCommand.Execute();
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message != "This is embarrassing! There was an error retrieving your information. Please try again in a few minutes.")
                        {
                            Mvx.Warning("Home dashboard API failed. Ex: " + ex.Message);
                            throw;
                        }

                    }


                    // A null list, left by a handled failure, skips charting.
                    if (billingUsageSummary != null && billingUsageSummary.Count > 0)
                    {
                        List<BillingUsageSummaryItemModel> voiceUsageSummaries = billingUsageSummary.Where(x => x.EventType.ToUpper() == "VOICE").ToList();
                        if (voiceUsageSummaries != null && voiceUsageSummaries.Count > 0)
                        {
                            var usageHistoryModel = new UsageHistoryDetailViewModel(UsageHistoryType.Voice);

                            for (int i = 0; i < 6; i++)
                            {
                                var temp = new UsageHistoryMonthViewModel()
                                {
                                    MonthDate = DateTime.Now.AddMonths(-6 + i)
                                };
                                usageHistoryModel.Months.Add(temp);
                            }

                            foreach (BillingUsageSummaryItemModel month in voiceUsageSummaries)
                            {
                                usageHistoryModel.Months.Where(x => x.MonthDate.Year == month.BillMonth.Year && x.MonthDate.Month == month.BillMonth.Month).FirstOrDefault().UsageAmount = month.CallDuration;
                            }

                            // Fixed-line products get only a voice chart.
                            _voiceResourcesModel.UsageHistory = usageHistoryModel;
                        }
                    }
                }
            }
            catch (NotConnectedException ncex)
            {
                // Errors end here rather than propagating, so LoadPageDataAsync does not see them
                // and shows no second popup for the same failure.
                if (this.InForeGround)
                {
                    ShowNotConnectedModalPopup();
                }
            }
            catch (WebServiceAPException wsapex)
            {
                // WebServiceAPException and WebServiceException both lead to the web-service
                // popup.
                if (this.InForeGround)
                {
                    ShowWebServiceErrorModalPopup(wsapex);
                }
            }
            catch (WebServiceException wsex)
            {
                if (this.InForeGround)
                {
                    ShowWebServiceErrorModalPopup(wsex);
                }
            }
            catch (Exception ex)
            {
                if (this.InForeGround)
                {
                    ShowGenericErrorModalPopup(ex, null);
                }
            }
        }

		/// <summary>
		/// Returns at once when Utilities.IsLoggedIn() is true. Otherwise the dashboard is rebuilt
		/// around the mobile number stored in settings, treated as a single mobile product.
		/// </summary>
		public async Task GetSubscriptionDetailsAsync()
		{
			if (ZentaNo.Helpers.Utilities.IsLoggedIn())
			{
				return;
			}

			string primaryMobilePhoneNumber = SettingsManager.GetMSISDN();
			// The plan number is written to the current _productDetail before the request, so it
			// keeps that number even if the request fails.
			_productDetail.PlanNumber = primaryMobilePhoneNumber;

			try
			{
				// subDetails.Payload supplies the product name and the display name.
				var subDetails = await ProductsManager.GetSubscriptionDetailsAsync(primaryMobilePhoneNumber, "PersonalDashboardContainerViewModel");

				var productDashboardNavigation = new ProductDashboardNavigation()
				{
					PlanName = subDetails.Payload.ProductName,
					PlanNumber = primaryMobilePhoneNumber,
					FriendlyName = subDetails.Payload.Name,
					ProductType = ZentaNo.Enumerations.ProductType.Mobile,
					MobileProductsCount = 1,
					HomeProductsCount = 0,
				};

				// The same values are copied onto this view model, so LoadFreeResourcesAsync,
				// which runs next, takes the mobile branch with the stored number as PlanNumber.
				PlanName = subDetails.Payload.ProductName;
				PlanNumber = primaryMobilePhoneNumber;
				FriendlyName = subDetails.Payload.Name;
				ProductType = ZentaNo.Enumerations.ProductType.Mobile;
				MobileProductsCount = 1;
				HomeProductsCount = 0;

				this.MobileProductsCount = productDashboardNavigation.MobileProductsCount;
				this.HomeProductsCount = productDashboardNavigation.HomeProductsCount;
				this.Title = "My Products";
				// Because _productDetail is replaced, Start later serializes this new object into
				// the child requests, not the one passed to Init.
				_productDetail = productDashboardNavigation;
			}
			catch (NotConnectedException ncex)
			{
				// Errors are handled here and not rethrown, so LoadPageDataAsync goes on to load
				// free resources with whatever product state is already in place.
				if (this.InForeGround)
				{
					ShowNotConnectedModalPopup();
				}
			}
			catch (NotLoggedInException eex)
			{
				LoginSessionExpiredCommand.Execute();
			}
			catch (WebServiceException wsex)
			{
				if (this.InForeGround)
				{
					ShowWebServiceErrorModalPopup(wsex);
				}
			}
			catch (Exception ex)
			{
				if (this.InForeGround)
				{
					ShowGenericErrorModalPopup(ex, null);
				}
			}
		}
	}
}
