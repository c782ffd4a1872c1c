/*
 * Lets the user choose a minute bundle in two steps, first a bundle type and then a bundle within
 * it, plus a payment method, and then sends the choice on to payment. Init parses the product's
 * eligible-bundles JSON into MinuteBundleTypes. Choosing a type refills MinuteBundles and clears
 * the chosen bundle. NextCommand runs validation over the three selections, sets a refresh flag in
 * the in-memory cache and opens either the card payment web view or the bundle confirmation
 * screen, depending on the payment type. GoBack pops this screen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using MvvmCross.Core.ViewModels;
using MvvmValidation;

using Newtonsoft.Json;

using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;

using System;
using Akavache;
using System.Reactive.Linq;
using ZentaNo.Helpers;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    /// <summary>
    /// A ViewModel for allowing the user to purchase a minute bundle
    /// </summary>
    public class MinuteBundlesViewModel : MyProductsBaseViewModel
    {
        /// <summary>
        /// Navigation parameter kept by Init; its EligibleBundles JSON is the only source of the
        /// bundle lists.
        /// </summary>
        private ProductBaseNavigation _productDetail;
        #region Observable Properties

        /// <summary>
        /// Starts empty so the view has a list to bind to before Init runs, and it stays empty when
        /// Init gets a null product.
        /// </summary>
        private ObservableCollection<BundleTypeDropDownModel> _minuteBundleTypes = new ObservableCollection<BundleTypeDropDownModel>();

        /// <summary>
        /// Gets or sets the MinuteBundles for the View
        /// </summary>
        public ObservableCollection<BundleTypeDropDownModel> MinuteBundleTypes
        {
            get { return _minuteBundleTypes; }
            set { SetProperty(ref _minuteBundleTypes, value); }
        }

        private BundleTypeDropDownModel _selectedMinuteBundleType;

        /// <summary>
        /// Gets or sets the selected Minute Bundle Type
        /// </summary>
        public BundleTypeDropDownModel SelectedMinuteBundleType
        {
            get { return _selectedMinuteBundleType; }
            // SetProperty returns true only when the value changes, so picking the same type again
            // keeps the current bundle list and selection.
            set { if (SetProperty(ref _selectedMinuteBundleType, value))
                {
                    // A new collection built from the type's bundles replaces the previous one, so
                    // the bundle dropdown offers only bundles of the chosen type.
                    MinuteBundles = new ObservableCollection<BundleDropDownModel>(_selectedMinuteBundleType.Bundles);
                    // Cleared so a bundle from the previously chosen type cannot stay selected and
                    // pass validation under the new type.
                    SelectedMinuteBundle = null;
                }                    
            }
        }

        private ObservableCollection<BundleDropDownModel> _minuteBundles = new ObservableCollection<BundleDropDownModel>();

        /// <summary>
        /// Gets or sets the Minute minute bundle
        /// </summary>
        public ObservableCollection<BundleDropDownModel> MinuteBundles
        {
            get { return _minuteBundles; }
            set { SetProperty(ref _minuteBundles, value); }
        }

        private BundleDropDownModel _selectedMinuteBundle;

        /// <summary>
        /// Gets or sets the selected Minute minute Bundle
        /// </summary>
        public BundleDropDownModel SelectedMinuteBundle
        {
            get { return _selectedMinuteBundle; }
            set { SetProperty(ref _selectedMinuteBundle, value); }
        }

        private ObservableCollection<PaymentTypeDropDownItem> _paymentMethodTypes;

        /// <summary>
        /// Gets or sets the Payment Method Type
        /// </summary>
        public ObservableCollection<PaymentTypeDropDownItem> PaymentMethodTypes
        {
            get { return _paymentMethodTypes; }
            set { SetProperty(ref _paymentMethodTypes, value); }
        }

        private PaymentTypeDropDownItem _selectedPaymentMethodType;

        /// <summary>
        /// Gets or sets the selected Payment Method Type
        /// </summary>
        public PaymentTypeDropDownItem SelectedPaymentMethodType
        {
            get { return _selectedPaymentMethodType; }
            set { SetProperty(ref _selectedPaymentMethodType, value); }
        }

        
        #endregion

        #region Commands

        private IMvxAsyncCommand _nextCommand;

        /// <summary>
        /// The command used for when the Next button is pressed
        /// </summary> 
        public IMvxAsyncCommand NextCommand
        {
            get { return _nextCommand ?? (_nextCommand = new MvxAsyncCommand(async () => 
                {
                    // Navigation happens only when Validate() returns true; the rules for this
                    // screen are registered in ConfigureValidation.
                    if (Validate())
                    {
                        // The flag is written under "products:refreshbundles" and awaited before
                        // either navigation, so it is in place whichever payment path follows.
                        await BlobCache.InMemory.InsertObject("products:refreshbundles", true);
                        // Both branches build the same purchase request from the plan number and
                        // the chosen bundle's SpCode and name, labelled "Minute Bundle"; only the
                        // target screen differs, and any other PaymentType value navigates
                        // nowhere.
                        switch (SelectedPaymentMethodType.PaymentType)
                        {
                            case PaymentType.CreditCard:
                                ShowViewModel<PaymentWebViewViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(PlanNumber, SelectedMinuteBundle.SpCode, SelectedMinuteBundle.BundleName, "Minute Bundle"));                                
                                break;
                            case PaymentType.PrirodexAccount:
                                ShowViewModel<ConfirmBundleViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(PlanNumber, SelectedMinuteBundle.SpCode, SelectedMinuteBundle.BundleName, "Minute Bundle"));
                                break;
                        }

                        
                    }
                })); }
        }

        private IMvxCommand _goBack;

        /// <summary>
        /// The command used for when the Back button is pressed
        /// </summary>
        public IMvxCommand GoBack
        {
            get
            {
                return _goBack ?? (_goBack = new MvxCommand(() =>
                {
                    // Requests a Pop close through a presentation hint instead of opening another
                    // view model.
                    ChangePresentation(new ClosePresentationHint { CloseType = Enumerations.CloseType.Pop });                    
                }));
            }
        }

        #endregion

        #region Overrides
        public override string GoogleAnalyticsTitle { get { return "Get Minutes | Top Up"; } }

        /// <summary>
        /// Configures validation rules for all validatable properties
        /// </summary>
        protected override void ConfigureValidation()
        {
            // Each of the three rules fails on null and on an item whose Id equals
            // DropDownItem.DEFAULT_VALUE_ID, so a placeholder entry counts as no selection.
            Validator.AddRule(() => SelectedMinuteBundleType,
                   () => RuleResult.Assert(SelectedMinuteBundleType != null && SelectedMinuteBundleType.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a bundle type"));

            Validator.AddRule(() => SelectedMinuteBundle,
                   () => RuleResult.Assert(SelectedMinuteBundle != null && SelectedMinuteBundle.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a bundle"));

            Validator.AddRule(() => SelectedPaymentMethodType,
                   () => RuleResult.Assert(SelectedPaymentMethodType != null && SelectedPaymentMethodType.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a payment method"));
        }

        protected IProductsManager ProductsManager { get; }
        protected IBillingManager BillingManager { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MinuteBundlesViewModel" /> class.
        /// </summary>
        public MinuteBundlesViewModel(
            IProductsManager productsManager
            , IBillingManager billingManager
            )
            : base()
        {
            ProductsManager = productsManager;
            BillingManager = billingManager;
            Title = "Get Minutes";

            // The PaymentType on each item is what NextCommand switches on; the Id is what the
            // payment rule compares against DEFAULT_VALUE_ID.
            PaymentMethodTypes = new ObservableCollection<PaymentTypeDropDownItem>
            { 
                new PaymentTypeDropDownItem { Id = 1, Title = "Airtime/Add to bill", PaymentType = PaymentType.PrirodexAccount },
                new PaymentTypeDropDownItem { Id = 2, Title = SettingsManager.GetONNET() ? "Credit Card (Login Required)" : "Credit Card (Login Required)", PaymentType = PaymentType.CreditCard }
            };
        }

        /// <summary>
        /// Puts the sign before the currency symbol: ("Balance", -12.5) gives "Balance: -R12.50",
        /// and 1234.5 gives "Balance: R1,234.50" in a culture that groups with commas, since N2
        /// uses the current culture's separators.
        /// </summary>
        private string FormatBalanceString(string description, double amount)
        {
            if (amount >= 0)
                return $"{description}: R{string.Format("{0:N2}", amount)}";

            return $"{description}: -R{string.Format("{0:N2}", Math.Abs(amount))}";
        }

        public async void Init(ProductBaseNavigation product)
        {
            // A null product leaves MinuteBundleTypes as it was.
            if (product != null)
            {
                _productDetail = product;
                // EligibleBundles holds a JSON array of bundle categories; this screen reads the
                // nested BundleTypes of one category.
                var eligibleBundlesJson = JsonConvert.DeserializeObject<List<GetEligibleBundlesResponse.BundleType>>(this._productDetail.EligibleBundles);

                // Replaced before the search, so a missing category below still leaves an empty
                // list rather than stale types.
                MinuteBundleTypes = new ObservableCollection<BundleTypeDropDownModel>();

                // The name is lower-cased before comparing, so "Minutes" or "MINUTES" also match;
                // only the first matching category is used, and a missing category or one without
                // BundleTypes ends Init with no types.
                var bundleTypesAdd = eligibleBundlesJson.FirstOrDefault(x => x.Name.ToLower() == "minutes")?.BundleTypes;
                if (bundleTypesAdd == null)
                    return;

                foreach (var bundleType in bundleTypesAdd)
                {
                    // Types with no bundles are skipped, which keeps the second dropdown from ever
                    // being empty after a type is chosen.
                    if (bundleType.Bundles.Count > 0)
                    {
                        // Id is the count before this add plus one, so ids run 1, 2, 3 over the
                        // types actually added: with three source types where the second is empty,
                        // the added types get 1 and 2.
                        BundleTypeDropDownModel _bundleDDModel = new BundleTypeDropDownModel { Id = MinuteBundleTypes.Count + 1, Title = bundleType.Name, Bundles = new List<BundleDropDownModel> { } };

                        foreach (var _bundle in bundleType.Bundles)
                        {                            
                            // The response's reference code becomes SpCode, the code that
                            // NextCommand sends in the purchase request.
                            _bundleDDModel.Bundles.Add(new BundleDropDownModel { Id = bundleType.Bundles.Count + 1, BundleName = _bundle.ProductName, BundleType = bundleType.Name, Price = _bundle.Price, SpCode = _bundle.HuaweiRef });
                        }

                        MinuteBundleTypes.Add(_bundleDDModel);
                    }
                }
                
            }
        }

        #endregion
    }
}
