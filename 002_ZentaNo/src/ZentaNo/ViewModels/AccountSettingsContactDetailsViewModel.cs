/*
 * Lists a customer's contact details for one account in mobile, landline and email groups, and
 * lets them ask for a change. Init turns the JSON tab data into ContactDetails and, when that is
 * null or empty, seeds one blank phone entry and one blank email entry. The three groups are
 * recomputed from ContactDetails on each read, and replacing ContactDetails raises change notices
 * for all three. The change command sends the whole list as JSON to the case-contact screen with a
 * contact-details case type.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using ZentaNo.Requests;
using ZentaNo.ViewModels;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class AccountSettingsContactDetailsViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "Contact Details | Account Settings"; }
		}
			
		private string _accountTitle;
		private string _accountNumber;

		private ObservableCollection<BillingContactDetailsViewModel> _contactDetails;

		protected ICaseManager CaseManager { get;}

		protected IBillingManager BillingManager { get;}

		public AccountSettingsContactDetailsViewModel (ICaseManager caseManager, IBillingManager billingManager) : base ()
		{
			Title = "Contact Details";

			CaseManager = caseManager;
			BillingManager = billingManager;

			// Starts non-null so the filtered getters can enumerate before Init runs.
			ContactDetails = new ObservableCollection<BillingContactDetailsViewModel> ();
		}

		public void Init (string tabData, string accountNumber, string accountTitle)
		{
			ContactDetails = JsonConvert.DeserializeObject<ObservableCollection<BillingContactDetailsViewModel>> (tabData);

			// A JSON "null" literal deserializes to null, so fall back to an empty list before
			// counting.
			if (ContactDetails == null)
			{
				ContactDetails = new ObservableCollection<BillingContactDetailsViewModel> ();
			}

			// With nothing on file, the screen still gets one blank PHONE row and one blank EMAIL
			// row. These land in LandlineNumbers and EmailAddresses, while MobileNumbers stays
			// empty.
			if (ContactDetails.Count == 0)
			{
				ContactDetails.Add (new BillingContactDetailsViewModel
					{
						BillingContactType = BillingContactType.PHONE,
						Value = ""
					});
				ContactDetails.Add (new BillingContactDetailsViewModel
					{
						BillingContactType = BillingContactType.EMAIL,
						Value = ""
					});
			}

			AccountNumber = accountNumber;
			AccountTitle = accountTitle;
		}

		public string Heading
		{
			get
			{
				return "Contact Details";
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

		public ObservableCollection<BillingContactDetailsViewModel> ContactDetails
		{
			get { return _contactDetails; }
			set
			{
				// SetProperty returns true only when the reference changes, so the derived lists
				// are re-announced only on a real replacement. Adding items to the existing
				// collection raises none of these notices.
				if (SetProperty (ref _contactDetails, value))
				{
					RaisePropertyChanged(() => MobileNumbers);
					RaisePropertyChanged(() => LandlineNumbers);
					RaisePropertyChanged(() => EmailAddresses);
				}
			}
		}

		public ObservableCollection<BillingContactDetailsViewModel> MobileNumbers
		{
			get
			{
				// Each read builds a new snapshot, so edits to it do not reach ContactDetails. Two
				// type codes count as mobile, and they are matched by Abreviation rather than by
				// object identity.
				return new ObservableCollection<BillingContactDetailsViewModel> 
					(ContactDetails.Where (x => x.BillingContactType.Abreviation == BillingContactType.MOBILE.Abreviation
						|| x.BillingContactType.Abreviation == BillingContactType.MOBILE_BUT_NOT_ACCORDING_TO_THE_TABLE.Abreviation));
			}
		}

		public ObservableCollection<BillingContactDetailsViewModel> LandlineNumbers
		{
			get
			{
				// Landline covers both the PHONE and PHONE_HOME abbreviations.
				return new ObservableCollection<BillingContactDetailsViewModel> 
					(ContactDetails.Where (x => x.BillingContactType.Abreviation == BillingContactType.PHONE.Abreviation || x.BillingContactType.Abreviation == BillingContactType.PHONE_HOME.Abreviation));
			}
		}

		public ObservableCollection<BillingContactDetailsViewModel> EmailAddresses
		{
			get
			{
				return new ObservableCollection<BillingContactDetailsViewModel> 
					(ContactDetails.Where (x => x.BillingContactType.Abreviation == BillingContactType.EMAIL.Abreviation
						|| x.BillingContactType.Abreviation == BillingContactType.EMAIL_BUT_NOT_ACCORDING_TO_THE_TABLE.Abreviation));
			}
		}

		private IMvxCommand _requestChangeCommand;
		public IMvxCommand RequestChangeCommand
		{
			get
			{
				// Serializes the current list, including any blank seeded rows, so the next screen
				// receives this tab's data.
				return _requestChangeCommand ??
					(_requestChangeCommand = new MvxCommand (() => 
						{
							ShowViewModel<AccountSettingsCaseContactViewModel>
							(
								new
								{
									previousTab = AccountSettingsTab.ContactDetails,
									tabData = JsonConvert.SerializeObject(ContactDetails),
									accountNumber = AccountNumber,
									accountTitle = AccountTitle,
									caseType = CaseType.UpdateCRMContactDetails,
									caseString = "Request for a contact detail change."
								}
							);
						}));
			}
		}
	}
}
