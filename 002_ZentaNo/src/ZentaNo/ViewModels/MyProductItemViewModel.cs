/*
 * Backs one product cell in a list of the user's products. It holds the plan, account and usage
 * figures bound to the cell, lets the user rename the product and opens product screens. Setters
 * raise change notifications through SetProperty, and several also raise a change for Instance so
 * views bound to the whole item re-evaluate. Editing FriendlyName clears its validation error and
 * sets HasFriendlyNameChanged; SavePlanNameAsync validates and sends the new name only while that
 * flag is set, and clears it on success. The navigation commands copy the current property values
 * into navigation objects at the moment they run.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using ZentaNo.Helpers;
using ZentaNo.Enumerations;
using MvvmCross.Platform;
using Xamarin.Auth;
using ZentaNo.Exceptions;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels
{	
	public class MyProductItemViewModel : BaseValidationViewModel
	{
		/// <summary>
		/// Raised with null event args every time HasNoFreeResources is assigned, so the view can
		/// recompute the cell layout.
		/// </summary>
		public event EventHandler RefreshViewLayout;

		protected IProductsManager ProductsManager { get; }
		/// <summary>
		/// Starts true, so a new cell counts as having no free resources until something assigns
		/// false.
		/// </summary>
		private bool _hasNoFreeResources = true;

		public MyProductItemViewModel ()
		{
			// Resolved from the Mvx service locator at construction, so the manager must be
			// registered before any cell is created.
			ProductsManager = Mvx.Resolve<IProductsManager>();
		}

		public override string GoogleAnalyticsTitle
		{
			get {return "Product Item Cell";} 
		}

		/// <summary>
		/// Returns the item itself; raising a change for this property lets bindings that target
		/// the whole item re-evaluate together.
		/// </summary>
		public MyProductItemViewModel Instance
		{
			get{ return this; }
		}

		private LoadingStateType _fetchingResourseStatus ;
		public LoadingStateType FetchingResourseStatus
		{
			get { return _fetchingResourseStatus; }
			set
			{ 
				// Instance is notified only when the status actually changed, since SetProperty
				// returns false for an equal value.
				if (SetProperty(ref _fetchingResourseStatus, value))
				{
					RaisePropertyChanged(()=>Instance);
				}
			}
		}

		private LoadingStateType _fetchingBillingStatus ;
		public LoadingStateType FetchingBillingStatus
		{
			get { return _fetchingBillingStatus; }
			set{SetProperty(ref _fetchingBillingStatus, value);}
		}

		private string _planName;
		public string PlanName
		{
			get { return _planName; }
			set { SetProperty(ref _planName, value); }
		}

		private string _friendlyName;
		public string FriendlyName
		{
			get { return _friendlyName; }
			set 
			{ 
				// Only a real change clears the earlier validation error and marks the name as
				// edited; assigning the same text leaves HasFriendlyNameChanged as it was.
				if (SetProperty(ref _friendlyName, value))
				{
					SetError(() => FriendlyName, false);
					HasFriendlyNameChanged = true;
				}
			}
		}

		private string _phoneNumber;
		public string PhoneNumber
		{
			get { return _phoneNumber; }
			set{SetProperty(ref _phoneNumber, value);}
		}

		private string _customerId;
		public string CustomerId
		{
			get { return _customerId; }
			set{SetProperty(ref _customerId, value);}
		}

		private string _banNumber;
		public string BanNumber
		{
			get { return _banNumber; }
			set{SetProperty(ref _banNumber, value);}
		}

		private ProductType _productType;
		public ProductType ProductType
		{
			get { return _productType; }
			set{SetProperty(ref _productType, value);}
		}

		private string _source;
		public string Source
		{
			get { return _source; }
			set{SetProperty(ref _source, value);}
		}

		private string _contactId;
		public string ContactId
		{
			get { return _contactId; }
			set{SetProperty(ref _contactId, value);}
		}

		private double _usedAmount;
		public double UsedAmount
		{
			get { return _usedAmount; }
			set{SetProperty(ref _usedAmount, value);}
		}

		private double _remainingAmount;
		public double RemainingAmount
		{
			get { return _remainingAmount; }
			set{SetProperty(ref _remainingAmount, value);}
		}

		private double _totalAmount;
		public double TotalAmount
		{
			get { return _totalAmount; }
			set{SetProperty(ref _totalAmount, value);}
		}

		private string _measure;
		public string Measure
		{
			get { return _measure; }
			set
			{ 
				// Unlike FetchingResourseStatus, Instance is notified on every assignment here,
				// even when Measure is unchanged.
				SetProperty(ref _measure, value);
				RaisePropertyChanged(()=>Instance);
			}
		}

		private int _count;
		public int Count
		{
			get { return _count; }
			set{SetProperty(ref _count, value);}
		}

		private string _productId;
		public string ProductId
		{
			get { return _productId; }
			set{SetProperty(ref _productId, value);}
		}

		private string _securityLevel;
		public string SecurityLevel
		{
			get { return _securityLevel; }
			set{SetProperty(ref _securityLevel, value);}
		}

		private string _securityFriendlyName;
		public string SecurityFriendlyName
		{
			get { return _securityFriendlyName; }
			set{SetProperty(ref _securityFriendlyName, value);}
		}

		private PlanType _planType;
		public PlanType PlanType
		{
			get { return _planType; }
			set{SetProperty(ref _planType, value);}
		}

		private DateTime _expiryDate;
		public DateTime ExpiryDate
		{
			get { return _expiryDate; }
			set{SetProperty(ref _expiryDate, value);}
		}

		private ObservableCollection<GetBalanceResponse.Balance> _balances;
		public ObservableCollection<GetBalanceResponse.Balance> Balances
		{
			get { return _balances; }
			set{SetProperty(ref _balances, value);}
		}

		private bool _isUnlimited;
		public bool IsUnlimited
		{
			get { return _isUnlimited; }
			set{SetProperty(ref _isUnlimited, value);}
		}

		public int RemainingMinutesPercentage
		{
			get
			{
				// Unlimited items show as full; otherwise the remaining share is floored, e.g. 37
				// remaining of 120 total gives 30.83, reported as 30.
				return IsUnlimited ? 100: (int)Math.Floor(RemainingAmount / TotalAmount * 100);
			}
		}

		public bool HasNoFreeResources
		{
			get { return _hasNoFreeResources; }
			set 
			{
				// This setter is the only place in the class that raises a change for
				// RemainingMinutesPercentage, which has no backing field. It does so, and fires
				// RefreshViewLayout, on every assignment, even when the value is unchanged.
				SetProperty(ref _hasNoFreeResources, value);
				RaisePropertyChanged(()=>Instance);
				RaisePropertyChanged(()=>RemainingMinutesPercentage);
				RefreshViewLayout?.Invoke(this, null);
			}
		}

		private bool _hasFriendlyNameChanged;
		public bool HasFriendlyNameChanged
		{
			get { return _hasFriendlyNameChanged; }
			set {SetProperty(ref _hasFriendlyNameChanged, value);}
		}


		private MvxCommand _commandCentreTopUpCommand;
		public IMvxCommand CommandCentreTopUpCommand
		{
			get
			{
				// Each command is created on first access and then cached. The lambda builds the
				// navigation only when it executes, so it carries the values current at tap time.
				return _commandCentreTopUpCommand ?? (this._commandCentreTopUpCommand = new MvxCommand (() => ShowViewModel<CommandCentreViewModel> (this.CreateProductBaseNavigation(CommandCentreColumn.TopUp))));
			}
		}

		private MvxCommand _commandCentreSubscriptionCommand;
		public IMvxCommand CommandCentreSubscriptionCommand
		{
			get
			{
				return _commandCentreSubscriptionCommand ?? (this._commandCentreSubscriptionCommand = new MvxCommand (() => ShowViewModel<CommandCentreViewModel> (this.CreateProductBaseNavigation(CommandCentreColumn.Subscription))));
			}
		}

		private MvxCommand _commandCentreManageCommand;
		public IMvxCommand CommandCentreManageCommand
		{
			get
			{
				return _commandCentreManageCommand ?? (this._commandCentreManageCommand = new MvxCommand (() => ShowViewModel<CommandCentreViewModel> (this.CreateProductBaseNavigation(CommandCentreColumn.Manage))));
			}
		}

		private IMvxCommand _personalDetailsCommand;
		public IMvxCommand PersonalDetailsCommand
		{
			get
			{
				// Opens the dashboard with the current FriendlyName, which may be an edit that has
				// not been saved yet.
				return _personalDetailsCommand ?? (_personalDetailsCommand = new MvxCommand (() => ShowViewModel<PersonalDashboardContainerViewModel> (this.CreateProductDashboardNavigation(this.FriendlyName))));
			}
		}

		private IMvxAsyncCommand _savePlanNameCommand;
		public IMvxAsyncCommand SavePlanNameCommand
		{
			get
			{
				return _savePlanNameCommand ?? (_savePlanNameCommand = new MvxAsyncCommand (SavePlanNameAsync));
			}
		}

		/// <summary>
		/// Copies the cell's identifying fields into a new ProductBaseNavigation. Index selects the
		/// command-centre column to open and defaults to TopUp.
		/// </summary>
		protected ProductBaseNavigation CreateProductBaseNavigation(CommandCentreColumn index = CommandCentreColumn.TopUp)
		{
			var navigation = new ProductBaseNavigation
			{
				FriendlyName = FriendlyName,
				PlanNumber = PhoneNumber,
				PlanName = PlanName,
				PlanType = PlanType,
				ContactId = ContactId,
				CustomerId = CustomerId,
				AccountSource = Source,
				Index = index,
				ProductType = ProductType,
				BanNumber = this.BanNumber,
				ProductId = this.ProductId
			};

			return navigation;
		}

		/// <summary>
		/// Makes the same copy as CreateProductBaseNavigation but without a column index, and takes
		/// the friendly name from the caller.
		/// </summary>
		protected ProductDashboardNavigation CreateProductDashboardNavigation(string productFriendlyName)
		{
			var navigation = new ProductDashboardNavigation
			{
				FriendlyName = productFriendlyName,
				PlanNumber = PhoneNumber,
				PlanName = PlanName,
				PlanType = PlanType,
				ContactId = ContactId,
				CustomerId = CustomerId,
				AccountSource = Source,
				ProductType = ProductType,
				BanNumber = this.BanNumber,
				ProductId = this.ProductId
			};

			return navigation;
		}

		public async Task SavePlanNameAsync()
		{

			// Does nothing unless the name was edited since the last successful save.
			if (HasFriendlyNameChanged)
			{
				try
				{
					//Validate
					var isValid = Validate();

					if (isValid)
					{
						// IsBusy is raised only once validation passes; the finally block lowers
						// it on every path, including failed validation.
						IsBusy = true;
						

						// Passes fixed key and caller strings along with the number and the new
						// name.
						await this.ProductsManager.UpdateAccountServiceFriendlyNameAsync("serviceNumber", this.PhoneNumber, this.FriendlyName, "MyProductDetailViewModel").ConfigureAwait(false);

						// Reached only when the update completes without throwing, so a failed
						// save leaves the flag set and the next call tries again.
						HasFriendlyNameChanged = false;
					}
				}
				catch(NotConnectedException)
				{
					// No connection shows a popup, an expired login runs the session-expired
					// command, service errors show their details, and any other exception shows a
					// generic error.
					ShowNotConnectedModalPopup();
				}
				catch(NotLoggedInException)
				{
					LoginSessionExpiredCommand.Execute();
				}
				catch(WebServiceException wex)
				{
					ShowWebServiceErrorModalPopup(wex);
				}
				catch(Exception ex)
				{
					ShowGenericErrorModalPopup(ex);
				}
				finally
				{
					IsBusy = false;
				}
			}
		}

		/// <summary>
		/// Under this single required rule, Validate in SavePlanNameAsync fails while FriendlyName
		/// is empty.
		/// </summary>
		protected override void ConfigureValidation()
		{
			//Add rules validtion
			Validator.AddRequiredRule(() => FriendlyName, "Friendly name can't be empty");
		}
	}

	/// <summary>
	/// Plain settable summary of one resource's figures, with no change notification or validation,
	/// unlike the view model above.
	/// </summary>
	public class MyProductItemSummary
	{
		public string Code {get;set;}
		public double UsedAmount {get;set;}
		public double RemainingAmount {get;set;}
		public double TotalAmount {get;set;}
		public string Measure {get;set;}
		public int Count {get;set;}
		public DateTime ExpiryDate {get;set;}
		public bool IsUnlimited {get;set;}
		public bool HasNoResources {get;set;}
	}
}
