/*
 * Shows a customer's billing address for one account and lets them ask for it to be changed. Init
 * receives the address as a JSON string along with the account number and title. The change
 * command passes all three on to the case-contact screen, re-serialized, together with the
 * billing-address tab and a customer-details case type.
 */
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using ZentaNo.Requests;
using ZentaNo.ViewModels;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class AccountSettingsBillingAddressViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "Billing Address | Account Settings"; }
		}
			
		private string _accountTitle;
		private string _accountNumber;

		private AddressViewModel _addressModel;

		protected ICaseManager CaseManager { get;}

		protected IBillingManager BillingManager { get;}

		public AccountSettingsBillingAddressViewModel (ICaseManager caseManager, IBillingManager billingManager) : base ()
		{
			Title = "Billing Address";

			CaseManager = caseManager;
			BillingManager = billingManager;
		}

		public void Init (string tabData, string accountNumber, string accountTitle)
		{
			// The JSON must describe an AddressViewModel; a "null" literal leaves AddressModel
			// null rather than empty.
			AddressModel = JsonConvert.DeserializeObject<AddressViewModel> (tabData);
			AccountNumber = accountNumber;
			AccountTitle = accountTitle;
		}

		public string Heading
		{
			get
			{
				return "Billing Address";
			}
		}

		public string Description
		{
			get
			{
				return "If you receive your bill via post, it should be sent to this address.";
			}
		}

		public string AccountTitle
		{
			get { return _accountTitle; }
			set { SetProperty (ref _accountTitle, value); }
		}

		public string AccountNumber
		{
			get { return _accountNumber; }
			set { SetProperty (ref _accountNumber, value); }
		}

		public AddressViewModel AddressModel
		{
			get { return _addressModel; }
			set { SetProperty (ref _addressModel, value); }
		}

		private IMvxCommand _requestChangeCommand;
		public IMvxCommand RequestChangeCommand
		{
			get
			{
				// The command is built on first read and cached, so every binding gets the same
				// instance. The lambda reads AddressModel, AccountNumber and AccountTitle when it
				// runs, not when it is built.
				return _requestChangeCommand ??
					(_requestChangeCommand = new MvxCommand (() => 
						{
							ShowViewModel<AccountSettingsCaseContactViewModel>
							(
								new
								{
									previousTab = AccountSettingsTab.BillingAddress,
									tabData = JsonConvert.SerializeObject(AddressModel),
									accountNumber = AccountNumber,
									accountTitle = AccountTitle,
									caseType = CaseType.UpdateCRMCustomerDetails,
									caseString = "Request for a billing address change."
								}
							);
						}));
			}
		}
	}
}
