/*
 * Lets the user pick an SMS/MMS bundle from a single flat list, along with a payment method, and
 * then sends the choice on to payment. Init fills SmsMmsBundles from the product's
 * eligible-bundles JSON. Once both selections validate, NextCommand sets a refresh flag in the
 * in-memory cache and opens either the card payment web view or the bundle confirmation screen,
 * according to the payment type.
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
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    /// <summary>
    /// A ViewModel for allowing the user to purchase an SMS/MMS bundle
    /// </summary>
    public class SmsMmsBundlesViewModel : MyProductsBaseViewModel
    {
        /// <summary>
        /// Navigation parameter kept by Init; its EligibleBundles JSON supplies the bundle list.
        /// </summary>
        private ProductBaseNavigation _productDetail;
        #region Observable Properties

        /// <summary>
        /// Initialized empty so the dropdown has something to bind to before Init runs, and after
        /// Init gets a null product.
        /// </summary>
        private ObservableCollection<BundleDropDownModel> _smsMmsBundles = new ObservableCollection<BundleDropDownModel>();

        /// <summary>
        /// Gets or sets the SmsMmsBundles for the View
        /// </summary>
        public ObservableCollection<BundleDropDownModel> SmsMmsBundles
        {
            get { return _smsMmsBundles; }
            set { SetProperty(ref _smsMmsBundles, value); }
        }

        private BundleDropDownModel _selectedSmsMmsBundle;

        /// <summary>
        /// Gets or sets the SelectedSmsMmsBundle
        /// </summary>
        public BundleDropDownModel SelectedSmsMmsBundle
        {
            get { return _selectedSmsMmsBundle; }
            set { SetProperty(ref _selectedSmsMmsBundle, value); }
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
            get
            {
                return _nextCommand ?? (_nextCommand = new MvxAsyncCommand(async () =>
                {
                    // Navigation happens only when Validate() returns true; the two rules are
                    // registered in ConfigureValidation.
                    if (Validate())
                    {
                        // Written and awaited before either navigation, so the
                        // "products:refreshbundles" flag is set whichever payment path follows.
                        await BlobCache.InMemory.InsertObject("products:refreshbundles", true);
                        // Both cases send the same request built from the plan number and the
                        // chosen bundle's SpCode and name, labelled "SMS/MMS Bundle"; any other
                        // PaymentType navigates nowhere.
                        switch (SelectedPaymentMethodType.PaymentType)
                        {
                            case PaymentType.CreditCard:
                                ShowViewModel<PaymentWebViewViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(PlanNumber, SelectedSmsMmsBundle.SpCode, SelectedSmsMmsBundle.BundleName,"SMS/MMS Bundle"));                                
                                break;
                            case PaymentType.PrirodexAccount:
                                ShowViewModel<ConfirmBundleViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(PlanNumber, SelectedSmsMmsBundle.SpCode, SelectedSmsMmsBundle.BundleName, "SMS/MMS Bundle"));
                                break;
                        }


                    }
                }));
            }
        }

        #endregion

        #region Overrides

        public override string GoogleAnalyticsTitle { get { return "SMS/MMS Bundles | Top Up"; } }

        /// <summary>
        /// Configures validation rules for all validatable properties
        /// </summary>
        protected override void ConfigureValidation()
        {
            
            // Unlike the minutes screen, there is no bundle-type rule, because bundles come in one
            // list without a type step; each rule treats null or an item with DEFAULT_VALUE_ID as
            // not selected.
            Validator.AddRule(() => SelectedSmsMmsBundle,
                   () => RuleResult.Assert(SelectedSmsMmsBundle != null && SelectedSmsMmsBundle.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a bundle"));

            Validator.AddRule(() => SelectedPaymentMethodType,
                   () => RuleResult.Assert(SelectedPaymentMethodType != null && SelectedPaymentMethodType.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a payment method"));
        }

        protected IProductsManager ProductsManager { get; }
        protected IBillingManager BillingManager { get; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SmsMmsBundlesViewModel" /> class.
        /// </summary>
        public SmsMmsBundlesViewModel(
            IProductsManager productsManager
            , IBillingManager billingManager
            )
            : base()
        {
            ProductsManager = productsManager;
            BillingManager = billingManager;
            Title = "SMS / MMS Bundles";

            // PaymentType on each item decides where NextCommand goes; the Id is what the payment
            // rule compares against DEFAULT_VALUE_ID.
            PaymentMethodTypes = new ObservableCollection<PaymentTypeDropDownItem>
            {
                new PaymentTypeDropDownItem { Id = 1, Title = "Airtime/Add to bill", PaymentType = PaymentType.PrirodexAccount },
                new PaymentTypeDropDownItem { Id = 2, Title = SettingsManager.GetONNET() ? "Credit Card (Login Required)" : "Credit Card (Login Required)", PaymentType = PaymentType.CreditCard }
            };
        }

        /// <summary>
        /// Example: ("Balance", -5) gives "Balance: -R5.00"; a zero amount counts as non-negative
        /// and gives "Balance: R0.00".
        /// </summary>
        private string FormatBalanceString(string description, double amount)
        {
            if (amount >= 0)
                return $"{description}: R{string.Format("{0:N2}", amount)}";

            return $"{description}: -R{string.Format("{0:N2}", Math.Abs(amount))}";
        }

        public async void Init(ProductBaseNavigation product)
        {
            // A null product leaves the list untouched.
            if (product != null)
            {
                _productDetail = product;

                // Uses the same JSON shape as the minutes screen, but this screen reads the flat
                // Bundles list of one category instead of its nested BundleTypes.
                var eligibleBundlesJson = JsonConvert.DeserializeObject<List<GetEligibleBundlesResponse.BundleType>>(this._productDetail.EligibleBundles);

                // Replaced before the lookup, so a missing category ends with an empty list rather
                // than stale bundles.
                SmsMmsBundles = new ObservableCollection<BundleDropDownModel>();

                // Matches case-insensitively, via ToLower, against "sms/mms bundles" and takes the
                // first such category; if none is found or it has no Bundles, Init stops with the
                // list empty.
                var bundleTypesAdd = eligibleBundlesJson.FirstOrDefault(x => x.Name.ToLower() == "sms/mms bundles")?.Bundles;
                if (bundleTypesAdd == null)
                    return;

                foreach (var _bundle in bundleTypesAdd)
                {                    
                    // Id is the list count before the add plus one, so three bundles get ids 1, 2
                    // and 3; the response's reference code becomes SpCode for the purchase
                    // request.
                    SmsMmsBundles.Add(new BundleDropDownModel { Id = SmsMmsBundles.Count + 1, BundleName = _bundle.ProductName, Price = _bundle.Price, SpCode = _bundle.HuaweiRef });
                }
            }
        }

        #endregion
    }
}
