/*
 * Drives an advance top-up screen for one product plan. Init stores the plan, fetches an
 * eligibility response and caches it, then builds the airtime options from it. The airtime, data
 * and FreeMe loaders each turn a different part of that cached payload into dropdown items, and
 * set typeOption to 1, 2 or 3 along with the IsAirtime and IsData flags. populateAmounts,
 * getEmergencyTopUp and getBundleName all branch on typeOption, so they read whichever list was
 * loaded last. getEmergencyTopUp turns the current selections into a bundle size and name,
 * validates them, submits the request and, on a zero result code, opens the success screen and
 * reloads airtime.
 */
using MvvmValidation;
using System;
using System.Linq.Expressions;
using ZentaNo.Models;
using System.Collections.ObjectModel;
using System.Globalization;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Responses;
using System.Collections.Generic;
using ZentaNo.Navigation;
using MvvmCross.Platform;
using ZentaNo.Exceptions;
using ZentaNo.Enumerations;
using System.Linq;
using ZentaNo.Requests;
using System.Threading.Tasks;
using AutoMapper;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp
{
	public class AdvanceTopUpViewModel : MyProductsBaseViewModel
	{
		/// <summary>
		/// Screen name reported to analytics for this view.
		/// </summary>
		public override string GoogleAnalyticsTitle { get { return "Get Airtime | Top Up"; } }
		#region Private Members

		private bool _valueDidChange;
		int indicator;
		int loanAmount;
		int rechargeType;
		int typeOption;

		/// <summary>
		/// Cached by getEmergencyTopUpEligibility and read by every loader and lookup below; it
		/// stays null until the first call succeeds.
		/// </summary>
		GetEmergencyTopUpEligibilityResponse getEmergencyTopUpEligibilityResponse;

		private bool _termsAndConditionsAccepted;
		IMvxCommand _showTermsAndConditionsCommand;
        bool _commandCenter;
        bool _airtimeDeno;

		#endregion
		#region Protected Members
		private DropDownItem _selectedType;
		private DropDownItem _selectedAmount;
		IProductsManager productsManager;
		protected IProductsManager ProductsManager { get; }
		#endregion

		#region Private Members
		ProductBaseNavigation _productDetail;
		#endregion

		#region Constructors
		public AdvanceTopUpViewModel(IProductsManager productsManager)
		{

			this.ProductsManager = productsManager;

		}
		#endregion
		#region public method
		/// <summary>
		/// Eligibility must be awaited before getAirtime, which reads the cached response. If the
		/// eligibility call fails, the response is still null and getAirtime falls into its general
		/// catch, showing its "no options" popup. A null product loads nothing.
		/// </summary>
		public async void Init(ProductBaseNavigation product)
		{
			

			if (product != null)
			{
				Title = product.ItemName;
				_productDetail = product;
				_valueDidChange = false;

			    await getEmergencyTopUpEligibility();
				await getAirtime();
			}
		}
		#endregion
		#region Observable Properties

		ObservableCollection<DropDownItem> _bundleType = new ObservableCollection<DropDownItem>();
		public ObservableCollection<DropDownItem> BundleType
		{
			get { return _bundleType; }
			set { SetProperty(ref _bundleType, value); }
		}

		// Type in observable property for ComboBox
		ObservableCollection<DropDownItem> _loanamounts = new ObservableCollection<DropDownItem>();
		public ObservableCollection<DropDownItem> LoanAmounts
		{
			get { return _loanamounts; }
			set { SetProperty(ref _loanamounts, value); }
		}

		public bool TermsAndConditionsAccepted
		{
			get { return _termsAndConditionsAccepted; }
			set { SetProperty(ref _termsAndConditionsAccepted, value); }
		}

		public IMvxCommand ShowTermsAndConditionsCommand
		{
			get
			{
				return _showTermsAndConditionsCommand ??
				(_showTermsAndConditionsCommand = new MvxCommand(ShowTermsAndConidtions));
			}
		}

        public bool CommandCentre
        {
            get { return _commandCenter; }
            set { SetProperty(ref _commandCenter, value); }
        }

        ObservableCollection<DropDownItem> _airtimeAmount = new ObservableCollection<DropDownItem>();
        public ObservableCollection<DropDownItem> AirtimeAmount
        {
            get { return _airtimeAmount; }
            set { SetProperty(ref _airtimeAmount, value); }
        }

        ObservableCollection<DropDownItem> _bundlesTypes = new ObservableCollection<DropDownItem>();
        public ObservableCollection<DropDownItem> BundlesTypes
        {
            get { return _bundlesTypes; }
            set { SetProperty(ref _bundlesTypes, value); }
        }


        public bool AirtimeDeno
        {
            get { return _airtimeDeno; }
            set { SetProperty(ref _airtimeDeno, value); }
        }



		ObservableCollection<DropDownItem> _amountTypes = new ObservableCollection<DropDownItem>();
		public ObservableCollection<DropDownItem> AmountTypes
		{
			get { return _amountTypes; }
			set { SetProperty(ref _amountTypes, value); }
		}


		/// <summary>
		/// Each read of this getter rebuilds AmountTypes from the selected title, so any binding
		/// refresh or validation rule that reads SelectedType also refreshes the amount list.
		/// </summary>
		public DropDownItem SelectedType
		{
			get
			{
				if (_selectedType != null)
					populateAmounts(_selectedType.Title);
				return _selectedType;
			}
			set
			{
				SetProperty(ref _selectedType, value);
			}
		}

		public DropDownItem SelectedAmount
		{
			get { return _selectedAmount; }
			set { SetProperty(ref _selectedAmount, value); }
		}

		#endregion

		#region Private Members


		IMvxAsyncCommand _airtimeCommand;

		/// <summary>
		/// AirtimeDeno is set every time the property is read, not when the command runs; the
		/// command object is created once and cached.
		/// </summary>
		public IMvxAsyncCommand AirtimeCommand
		{
			get
			{
				AirtimeDeno = false;
				return _airtimeCommand ?? (_airtimeCommand = new MvxAsyncCommand(getAirtime));
			}
		}

		IMvxAsyncCommand _dataCommand;

		/// <summary>
		/// Reading this sets AirtimeDeno to true, the opposite of AirtimeCommand; the command is
		/// created once and reused.
		/// </summary>
		public IMvxAsyncCommand DataCommand
		{
			get
			{
                AirtimeDeno = true;
                return _dataCommand ?? (_dataCommand = new MvxAsyncCommand(getData));
			}
		}

		IMvxAsyncCommand _freemeCommand;

		/// <summary>
		/// Same pattern as DataCommand: reading sets AirtimeDeno to true, and the command wraps
		/// getFreeme.
		/// </summary>
		public IMvxAsyncCommand FreemeCommand
		{
			get
			{
                AirtimeDeno = true;
                return _freemeCommand ?? (_freemeCommand = new MvxAsyncCommand(getFreeme));
			}
		}

		IMvxAsyncCommand _historyCommand;

		public IMvxAsyncCommand HistoryCommand
		{
			get
			{
				return _historyCommand ?? (_historyCommand = new MvxAsyncCommand(CheckHistory));
			}
		}

		IMvxAsyncCommand _topUpCommand;

		/// <summary>
		/// Submits the top-up built from the current selections and typeOption.
		/// </summary>
		public IMvxAsyncCommand TopUpCommand
		{
			get
			{
				return _topUpCommand ?? (_topUpCommand = new MvxAsyncCommand(getEmergencyTopUp));
			}
		}

		bool _isAirtime = true;
		bool _isData = true;
		object selectedAirtimeAmount;

		#endregion

		#region Overriden Methods
		protected override void ConfigureValidation()
		{


			// A bundle type passes only when one is selected and its Id is not the placeholder
			// DropDownItem.DEFAULT_VALUE_ID.
			Validator.AddRule(() => SelectedType, () => RuleResult.Assert((SelectedType != null && !(SelectedType.Id == DropDownItem.DEFAULT_VALUE_ID)), "You need to select a bundle type"));
			if (typeOption == 2 && typeOption == 3)
			{
				Validator.AddRule(() => SelectedAmount, () => RuleResult.Assert((SelectedAmount != null && !(SelectedAmount.Id == DropDownItem.DEFAULT_VALUE_ID)), "You need to select a bundle amount"));
			}
			// Terms must be accepted on every validation, whatever the type option.
			Validator.AddRule(() => TermsAndConditionsAccepted, () => RuleResult.Assert(TermsAndConditionsAccepted, "You need to accept the Terms and Conditions"));
		}
		#endregion

		#region Calling the api

		/// <summary>
		/// The last argument passes this view model's name to the products manager. Any exception
		/// other than the three typed ones is reported as "no eligible records", and IsBusy is
		/// always cleared in finally.
		/// </summary>
		async Task getEmergencyTopUpEligibility()
		{
			IsBusy = true;

			try
			{
			    getEmergencyTopUpEligibilityResponse = await ProductsManager.getEmergencyTopUpEligibilityAsync(_productDetail.PlanNumber, rechargeType, "AdvanceTopUpViewModel");
            }
			catch (NotConnectedException)
			{
				ShowNotConnectedModalPopup();
			}
			catch (NotLoggedInException)
			{
				LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException webEx)
            {
                ShowWebServiceErrorModalPopup(webEx);
            }
            catch (Exception ex)
			{
				ShowModalPopup("Eligibility", "No eligible records could be found for this service");
			}
			finally
			{
				IsBusy = false;
			}
		}

		public bool IsAirtime
		{
			get { return _isAirtime; }
			set { SetProperty(ref _isAirtime, value); }
		}


		public bool IsData
		{
			get { return _isData; }
			set { SetProperty(ref _isData, value); }
		}

		public object SelectedAirtimeAmount { get => selectedAirtimeAmount; set => selectedAirtimeAmount = value; }

		/// <summary>
		/// Builds airtime choices labelled "R" plus the amount; for an amount of 50 the label is
		/// "R50". An empty purchase list changes nothing, so typeOption and the flags keep their
		/// earlier values.
		/// </summary>
		async Task getAirtime()
		{

			IsBusy = true;

            var listModel = new List<DropDownItem>();

			try
			{
			    if(getEmergencyTopUpEligibilityResponse.Payload.ProductAirtimeType.PurchaseType.Count>0)
			    {
			       foreach (var item in getEmergencyTopUpEligibilityResponse.Payload.ProductAirtimeType.PurchaseType)
			       {
			         listModel.Add(new DropDownItem()
			         {
			            Title = "R" + item.amount, Amount = item.amount
			         });

			       }
			       AirtimeAmount = new ObservableCollection<DropDownItem>(listModel.Distinct());
			       // Option 1 makes getEmergencyTopUp and getBundleName take the airtime path.
			       typeOption = 1;
			       IsAirtime = false;
                   IsData = true;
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
            catch (WebServiceException webEx)
            {
                ShowWebServiceErrorModalPopup(webEx);
            }
            catch (Exception ex)
			{
				ShowModalPopup("Airtime", "No Airtime options loaded");
			}
			finally
			{
				IsBusy = false;
			}

		}

		/// <summary>
		/// Lists data bundles by period for the type dropdown and sets option 2; the sizes for a
		/// period are filled in later by populateAmounts.
		/// </summary>
		async Task getData()
		{
			IsBusy = true;
		    var listModel = new List<DropDownItem>();

		    try
			{
				if (getEmergencyTopUpEligibilityResponse.Payload.ProductDataType.PurchaseType.Count > 0)
				{
					foreach (var item in getEmergencyTopUpEligibilityResponse.Payload.ProductDataType.PurchaseType)
					{
						listModel.Add(new DropDownItem()
						{
						    Title = item.period,Amount = item.amount
						});

					}
				    BundlesTypes = new ObservableCollection<DropDownItem>(listModel.Distinct());				
                    typeOption = 2;
                    IsAirtime = true;
                    IsData = false;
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
            catch (WebServiceException webEx)
            {
                ShowWebServiceErrorModalPopup(webEx);
            }
            catch (Exception ex)
			{
				ShowModalPopup("Data bundles", "No Data options loaded");
			}
			finally
			{
				IsBusy = false;
			}
		}

		/// <summary>
		/// Same as getData but reads Payload.Product and sets option 3.
		/// </summary>
		async Task getFreeme()
		{
			IsBusy = true;
			var listModel = new List<DropDownItem>();

			try
			{
			    if (getEmergencyTopUpEligibilityResponse.Payload.Product.PurchaseType.Count > 0)
			    {
			        foreach (var item in getEmergencyTopUpEligibilityResponse.Payload.Product.PurchaseType)
			        {
			            listModel.Add(new DropDownItem()
			            {
			                Title = item.period,
			                Amount = item.amount
			            });

			        }
			        BundlesTypes = new ObservableCollection<DropDownItem>(listModel.Distinct());
			        typeOption = 3;
			        IsAirtime = true;
			        IsData = false;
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
            catch (WebServiceException webEx)
            {
                ShowWebServiceErrorModalPopup(webEx);
            }
            catch (Exception ex)
			{
				ShowModalPopup("FreeMe", "No Freeme options loaded");
			}
			finally
			{
				IsBusy = false;
			}
		}
		/// <summary>
		/// Fills AmountTypes with entries whose period exactly equals the selected title
		/// (case-sensitive), labelled size, " @ R " and amount, e.g. "1GB @ R 99". Option 2 reads
		/// the data list and option 3 the Product list. Option 1, or no match, leaves AmountTypes
		/// unchanged.
		/// </summary>
		void populateAmounts(string selectedBundle)
		{
			var model = getEmergencyTopUpEligibilityResponse.Payload;
			var listModel = new List<DropDownItem>();
			try
			{
				if (typeOption == 2)
				{
					foreach (var item in model.ProductDataType.PurchaseType)
					{
						if (item.period.Equals(selectedBundle))
						{
							listModel.Add(new DropDownItem()
							{
								Title = item.bundleSize + " @ R " + item.amount,Amount = item.amount
							});
							// The collection is replaced after each match, so it ends holding
							// every matching entry.
							AmountTypes = new ObservableCollection<DropDownItem>(listModel.Distinct());
						}
					}
				}
				if (typeOption == 3)
				{
				    foreach (var item in model.Product.PurchaseType)
				    {
				        if (item.period.Equals(selectedBundle))
				        {
				            listModel.Add(new DropDownItem()
				            {
				                Title = item.bundleSize + " @ R " + item.amount,
				                Amount = item.amount
				            });
				            AmountTypes = new ObservableCollection<DropDownItem>(listModel.Distinct());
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
            catch (WebServiceException webEx)
            {
                ShowWebServiceErrorModalPopup(webEx);
            }
            catch (Exception ex)
			{
				ShowGenericErrorModalPopup(ex);
			}
			finally
			{
				IsBusy = false;
			}
		}

		/// <summary>
		/// Opens the history screen for the same plan details that Init received.
		/// </summary>
		async Task CheckHistory()
		{
			IsBusy = true;

			try
			{
				ShowViewModel<AdvanceTopUpHistoryViewModel>(_productDetail);
			}
			catch (NotConnectedException)
			{
				ShowNotConnectedModalPopup();
			}
			catch (NotLoggedInException)
			{
				LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException webEx)
            {
                ShowWebServiceErrorModalPopup(webEx);
            }
            catch (Exception ex)
			{
				ShowGenericErrorModalPopup(ex);
			}
			finally
			{
				IsBusy = false;
			}
		}
		async Task getEmergencyTopUp()
		{
			IsBusy = true;
			// period is never assigned here, so the request is always sent with a null period.
			string bundleName = null;
			string bundleSize = null;
			string period = null;
			try
			{
				// For airtime, the type selection supplies both name and size. Other options parse
				// the size from the amount selection's text.
				if (typeOption == 1)
				{
					bundleName = SelectedType.Title;
					bundleSize = SelectedType.Amount;
				}
				else
				{
                    // This cuts the text before " @": for "1GB @ R 99", IndexOf gives 4, and
                    // Substring(0, 3) gives "1GB". Text without "@", or a null SelectedAmount,
                    // throws before Validate runs, and the general catch turns it into a generic
                    // error popup.
                    bundleSize = SelectedAmount.ToString().Substring(0, SelectedAmount.ToString().IndexOf("@") - 1);
					bundleName = getBundleName(SelectedType.Title, bundleSize);
				}

				// Validation runs only after the bundle values have been derived, so a failure in
				// that step is reported as an error rather than as a validation message.
				if (Validate())
				{
					var response = await ProductsManager.getAdvanceAsync(_productDetail.PlanNumber, typeOption,bundleSize,bundleName,period, "AdvanceTopUpViewModel");

					// A null response or a non-zero code shows nothing; only code 0 navigates to
					// the success screen and then reloads airtime.
					if (response?.ResultCode == 0)
					{
						ShowViewModel<TopupSuccessViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
						await getAirtime();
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
            catch (WebServiceException webEx)
            {
                ShowWebServiceErrorModalPopup(webEx);
            }
            catch (Exception ex)
			{
				ShowGenericErrorModalPopup(ex);
			}
			finally
			{
				IsBusy = false;
			}
		}

		/// <summary>
		/// Option 1 returns the amount unchanged. Options 2 and 3 return the bundleName of the
		/// first entry whose trimmed size matches, provided some entry in the same list has the
		/// given period; the two matches can be different entries. No match returns an empty
		/// string.
		/// </summary>
		string getBundleName(string bundleName, string amount)
		{
			try
			{
				var model = getEmergencyTopUpEligibilityResponse.Payload;
				if (typeOption == 1)
				{
					return amount;
				}
				else if (typeOption == 2)
				{
					foreach (var item in model.ProductDataType.PurchaseType)
					{
					    foreach (var item2 in model.ProductDataType.PurchaseType)
					    {
					        if (item.period.Equals(bundleName) && item2.bundleSize.Trim().Equals(amount.Trim()))
					        {
					            return item2.bundleName;
					        }
					    }
					}
				}
				else if (typeOption == 3)
				{
				    foreach (var item in model.Product.PurchaseType)
				    {
				        foreach (var item2 in model.Product.PurchaseType)
				        {
				            if (item.period.Equals(bundleName) && item2.bundleSize.Trim().Equals(amount.Trim()))
				            {
				                return item2.bundleName;
				            }
				        }
				    }
				}

				return "";
			}
			catch (Exception)
			{

				// Rethrows unchanged, so the caller's catch blocks handle any failure.
				throw;
			}
		}




		/// <summary>
		/// Parses with the invariant culture and any number style, then scales by 100: "12.5" gives
		/// 1250. Unparseable text gives 0.
		/// </summary>
		double ConvertToCents(string value)
		{
			double result;
			if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
			{
				return (result * 100);
			}

			return 0;
		}
		#endregion

		#region Navigation

		/// <summary>
		/// Opens the terms screen with no parameters; acceptance is recorded separately through
		/// TermsAndConditionsAccepted.
		/// </summary>
		void ShowTermsAndConidtions()
		{
			ShowViewModel<TermsAndConditionsViewModel>();
		}
		#endregion
	}
}
