/*
 * Drives the Wi-Fi bundle top-up screen: the user picks a bundle and a payment method, and the
 * next step opens either a card payment page or a confirmation screen. Init fills the bundle list
 * from the JSON list of eligible bundles carried in the navigation, keeping only the group whose
 * name matches the item name. The constructor fixes the two payment options. NextCommand runs the
 * rules from ConfigureValidation before it sets a cache flag and navigates with the selected
 * bundle.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using System.Net.Http;
using ZentaNo.Managers;
using ZentaNo.Models;

using ZentaNo.Responses;
using ZentaNo.Navigation;

using ZentaNo.Enumerations;


using ZentaNo.Exceptions;
using Newtonsoft.Json;
using Akavache;

namespace ZentaNo.ViewModels
{
	public class WifiBundlesViewModel : MyProductsBaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get {return "Wi-Fi Bundles | Top Up";} 
		}

		protected IProductsManager ProductsManager { get; }
		protected IBillingManager BillingManager { get; }

		/// <summary>
		/// Holds the item name from navigation; it picks the bundle group in Init and is passed on
		/// in each purchase request.
		/// </summary>
		private string FilterText;
		private ProductBaseNavigation _productDetail = null;

		private ObservableCollection<BundleDropDownModel> _wifiBundles = new ObservableCollection<BundleDropDownModel>();
		private BundleDropDownModel _selectedWifiBundle;

		private ObservableCollection<PaymentTypeDropDownItem> _paymentMethodTypes;
		private PaymentTypeDropDownItem _selectedPaymentMethodType;

		private IMvxAsyncCommand _nextCommand;
		private IMvxCommand _redeemVoucherCommand;
		private IMvxCommand _findHotspotCommand;

		public WifiBundlesViewModel(IProductsManager productsManager, IBillingManager billingManager)
		{
			ProductsManager = productsManager;
			BillingManager = billingManager;

			// The card option's title depends on SettingsManager.GetONNET().
			var paymentMethodTypes = new ObservableCollection<PaymentTypeDropDownItem>
			{
				new PaymentTypeDropDownItem {
					Id = 1,
					Title = "Airtime/Add to bill",
					PaymentType = PaymentType.PrirodexAccount
				},
				new PaymentTypeDropDownItem {
					Id = 2,
					Title = SettingsManager.GetONNET() ? "Credit Card" : "Credit Card or Debit Card",
					PaymentType = PaymentType.CreditCard
				}
			};

			PaymentMethodTypes = paymentMethodTypes;
		}

		public async void Init(ProductBaseNavigation product)
		{
			// With no navigation object, Title and FilterText become null and the bundle list
			// stays as initialised, empty.
			this.Title = product?.ItemName;
			FilterText = product?.ItemName;

			if (product != null)
			{
				_productDetail = product;

				// EligibleBundles is a JSON string that deserializes to a list of bundle groups,
				// each with a Name and its Bundles.
				var propertiesAsJson = JsonConvert.DeserializeObject<List<GetEligibleBundlesResponse.BundleType>>(_productDetail.EligibleBundles);

				WifiBundles = new ObservableCollection<BundleDropDownModel> ();

				// Only the first group whose Name equals the item name contributes, and each of
				// its bundles becomes a dropdown row.
				foreach(var bundle in (propertiesAsJson.Where (x => x.Name == FilterText).FirstOrDefault ()).Bundles)
				{
					// Ids are 1-based positions taken before the add, e.g. the third bundle gets
					// Id 3.
					WifiBundles.Add (new BundleDropDownModel {
						Id = WifiBundles.Count + 1,
						BundleName = bundle.ProductName,
						Price = bundle.Price,
						SpCode = bundle.HuaweiRef
					});
				}
			}
		}

		/// <summary>
		/// Renders a signed currency amount with two decimals and puts the minus before the R, e.g.
		/// -12.5 gives "Label: -R12.50". Group separators follow the current culture.
		/// </summary>
		private string FormatBalanceString(string description, double amount)
		{
			if (amount >= 0)
			{
				return description + ": R" + string.Format("{0:N2}", amount);
			}
			else
			{
				return description + ": -R" + string.Format("{0:N2}", Math.Abs(amount));
			}
		}

		public ObservableCollection<BundleDropDownModel> WifiBundles
		{
			get { return _wifiBundles; }
			set { SetProperty(ref _wifiBundles, value); }
		}

		public BundleDropDownModel SelectedWifiBundle
		{
			get { return _selectedWifiBundle; }
			set {SetProperty(ref _selectedWifiBundle, value);}
		}

		public ObservableCollection<PaymentTypeDropDownItem> PaymentMethodTypes
		{
			get { return _paymentMethodTypes; }
			set { SetProperty(ref _paymentMethodTypes, value); }
		}
		public PaymentTypeDropDownItem SelectedPaymentMethodType
		{
			get { return _selectedPaymentMethodType; }
			set {SetProperty(ref _selectedPaymentMethodType, value);}
		}

		public IMvxAsyncCommand NextCommand
		{
			get
			{
				return _nextCommand ?? (_nextCommand = new MvxAsyncCommand(async () =>
				{
					if (Validate())
					{
						// A true flag under this key is written to the in-memory cache before
						// leaving the screen, for whatever later reads it.
						await BlobCache.InMemory.InsertObject("products:refreshbundles", true);

						// Validation has already made sure both selections are set. Card payment
						// opens the web payment page, account payment opens the confirmation
						// screen, and both receive the same purchase request. Any other payment
						// type does nothing.
						switch (SelectedPaymentMethodType.PaymentType)
						{
							case PaymentType.CreditCard:								
								ShowViewModel<PaymentWebViewViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(this.PlanNumber, SelectedWifiBundle.SpCode, SelectedWifiBundle.BundleName, FilterText));
								break;
							case PaymentType.PrirodexAccount:
								ShowViewModel<ConfirmBundleViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(this.PlanNumber, SelectedWifiBundle.SpCode, SelectedWifiBundle.BundleName, FilterText));
								break;
						}
					}
				}));
			}
		}
		public IMvxCommand RedeemVoucherCommand
		{
			get
			{
				return _redeemVoucherCommand ?? (_redeemVoucherCommand = new MvxCommand(() =>
				{
					// Voucher redemption receives the product navigation with the top-up column
					// selected.
					ShowViewModel<RedeemVoucherViewModel> (this.CreateProductBaseNavigation(CommandCentreColumn.TopUp));
				}));
			}
		}

		protected override void ConfigureValidation()
		{
			//Add rule for bundle selection
			Validator.AddRule(() => this.SelectedWifiBundle,
				() =>
				{
					// Fails when nothing is chosen or when the placeholder row, identified by
					// DEFAULT_VALUE_ID, is selected; the payment-method rule below works the same
					// way.
					return RuleResult.Assert(this.SelectedWifiBundle != null && this.SelectedWifiBundle.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a bundle");
				}
			);

			Validator.AddRule(() => this.SelectedPaymentMethodType,
				() =>
				{
					return RuleResult.Assert(this.SelectedPaymentMethodType != null && this.SelectedPaymentMethodType.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a payment method");
				}
			);
		}
	}
}
