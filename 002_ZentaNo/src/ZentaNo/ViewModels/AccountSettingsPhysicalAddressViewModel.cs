/*
 * Shows the customer's physical address for one account and lets them ask for it to be changed.
 * Init sets the title, deserializes the JSON address and stores the account number and title. The
 * change command serializes these back and opens the case-contact screen with the physical-address
 * tab and a customer-details case type.
 */
using Newtonsoft.Json;
using ZentaNo.Managers;
using ZentaNo.Requests;
using ZentaNo.Enumerations;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class AccountSettingsPhysicalAddressViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "Physical Address | Account Settings"; }
		}
			
		private string _accountTitle;
		private string _accountNumber;

		private AddressViewModel _addressModel;

		protected ICaseManager CaseManager { get;}

		protected IBillingManager BillingManager { get;}

		public AccountSettingsPhysicalAddressViewModel (ICaseManager caseManager) : base ()
		{
			CaseManager = caseManager;
		}

		public void Init (string tabData, string accountNumber, string accountTitle)
		{
			// The title is assigned here rather than in the constructor, so it is present only
			// after Init runs.
			Title = "Physical Address";

			AddressModel = JsonConvert.DeserializeObject<AddressViewModel> (tabData);
			AccountNumber = accountNumber;
			AccountTitle = accountTitle;
		}

		public string Heading
		{
			get
			{
				return "Physical Address";
			}
		}

		public string Description
		{
			get
			{
				return "Your living address or where your line is installed.";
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
				// The command is built once and cached. When it runs, it reads the current
				// AddressModel, which serializes to "null" if Init received no address.
				return _requestChangeCommand ??
					(_requestChangeCommand = new MvxCommand (() => 
						{
							ShowViewModel<AccountSettingsCaseContactViewModel>
							(
								new
								{
									previousTab = AccountSettingsTab.PhysicalAddress,
									tabData = JsonConvert.SerializeObject(AddressModel),
									accountNumber = AccountNumber,
									accountTitle = AccountTitle,
									caseType = CaseType.UpdateCRMCustomerDetails,
									caseString = "Request for a physical address change."
								}
							);
						}));
			}
		}
	}
}
