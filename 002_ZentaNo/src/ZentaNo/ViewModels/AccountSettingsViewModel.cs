/*
 * Loads and shows a billing account's settings in four tabs: personal details, billing address,
 * physical address and contact details. Init first fetches the current bill account, because the
 * other three loads read its ContactId, ServiceId and Source. It then runs those loads together
 * and records the outcome in FetchDataStatus. Each tab command marks its tab as selected and opens
 * a child view model, passing that tab's data as a JSON string along with the account number and
 * title. AddressViewModel and BillingContactDetailsViewModel are the bindable items that make up
 * those tabs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using System.Threading.Tasks;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Responses;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class AccountSettingsViewModel : BaseViewModel
	{
		private string _accountNumber;
		private MyBillItemViewModel _billAccount;
		private string _firstName;
		private string _lastName;
		private string _idNumber;
		private string _profileTitle;
		private AddressViewModel _physicalAddress = new AddressViewModel();
		private AddressViewModel _billingAddress = new AddressViewModel();
		private ObservableCollection<BillingContactDetailsViewModel> _contactDetails = new ObservableCollection<BillingContactDetailsViewModel>();
		/// <summary>
		/// Set to Fetching while Init runs, then to CompletedSuccess or CompletedFailed depending
		/// on how the loads end.
		/// </summary>
		private LoadingStateType _fetchDataStatus;
		private int _selectedIndex;

		/// <summary>
		/// Personal details is the tab selected at start; the other three flags begin false.
		/// </summary>
		private bool _personalDetailsIsSelected = true;
		private bool _billingAddressIsSelected;
		private bool _physicalAddressIsSelected;
		private bool _contactDetailsIsSelected;

		private MvxCommand _personalDetailsCommand;
		private MvxCommand _billingAddressCommand;
		private MvxCommand _physicalAddressCommand;
		private MvxCommand _contactDetailsCommand;
		private IMvxCommand _popAccountSettings;

		public event EventHandler DataLoaded;

		public override string GoogleAnalyticsTitle { get { return "Account Settings"; } }

		protected IBillingManager BillingManager { get; }

		public AccountSettingsViewModel(IBillingManager billingManager)
		{
			BillingManager = billingManager;
			Title = "Account Settings";
			PersonalDetailsIsSelected = true;
		}

		/// <summary>
		/// Entry point for loading the screen. Errors from the account fetch or either address load
		/// end up in one of the catch blocks below, which shows a matching popup.
		/// </summary>
		public async Task Init()
		{
			try
			{
				IsBusy = true;
				FetchDataStatus = LoadingStateType.Fetching;

				// Must finish before the parallel loads start, since each of them dereferences
				// BillAccount.
				await GetCurrentBillingAccountAsync();

				// The three loads run concurrently. LoadProfileDetailsAsync catches its own
				// errors, so only failures from the two address loads reach the catches here.
				await Task.WhenAll(LoadProfileDetailsAsync(), GetPhysicalAndContactAddresses(), GetBillingAddress());

				FetchDataStatus = LoadingStateType.CompletedSuccess;
			}
			catch (NotConnectedException)
			{
				ShowNotConnectedModalPopup();
				FetchDataStatus = LoadingStateType.CompletedFailed;
			}
			catch (NotLoggedInException)
			{
				LoginSessionExpiredCommand.Execute();
			}
			catch (WebException)
			{
				PrirodexNotReachableModalPopup();
				FetchDataStatus = LoadingStateType.CompletedFailed;
			}
			catch (Exception exception)
			{
				ShowGenericErrorModalPopup(exception);
				FetchDataStatus = LoadingStateType.CompletedFailed;
			}
			finally
			{
				// Runs on success and on every failure path, so listeners of DataLoaded and the
				// busy indicator are always released.
				DataLoaded?.Invoke(this, null);
				IsBusy = false;
			}
		}

		public string AccountNumber { get { return _accountNumber; } set { SetProperty(ref _accountNumber, value); } }
		public MyBillItemViewModel BillAccount { get { return _billAccount; } set { SetProperty(ref _billAccount, value); } }
		public string FirstName { get { return _firstName; } set { SetProperty(ref _firstName, value); } }
		public string LastName { get { return _lastName; } set { SetProperty(ref _lastName, value); } }
		public string IdNumber { get { return _idNumber; } set { SetProperty(ref _idNumber, value); } }
		public string ProfileTitle { get { return _profileTitle; } set { SetProperty(ref _profileTitle, value); } }
		public AddressViewModel PhysicalAddress { get { return _physicalAddress; } set { SetProperty(ref _physicalAddress, value); } }
		public AddressViewModel BillingAddress { get { return _billingAddress; } set { SetProperty(ref _billingAddress, value); } }
		public ObservableCollection<BillingContactDetailsViewModel> ContactDetails { get { return _contactDetails; } set { SetProperty(ref _contactDetails, value); } }

		public LoadingStateType FetchDataStatus { get { return _fetchDataStatus; } set { SetProperty(ref _fetchDataStatus, value); } }

		private async Task GetCurrentBillingAccountAsync()
		{
			BillAccount = await BillingManager.GetMyBillItemModelAsync();
			AccountNumber = BillAccount.BanNumber;
		}

		/// <summary>
		/// Fills the name fields from the locally stored profile; if no profile is stored, all
		/// three become null. The title comes from the billing service.
		/// </summary>
		public async Task LoadProfileDetailsAsync()
		{
			var profile = SettingsManager.GetProfile();
			FirstName = profile?.FirstName;
			LastName = profile?.LastName;
			IdNumber = profile?.IdNumber;

			try
			{
				ProfileTitle = await BillingManager.GetProfileTitleAsync(BillAccount.ContactId, 0, 1, nameof(AccountSettingsViewModel));

				// The service returns the literal "EMPTY" when there is no title; it is mapped to
				// null so the UI does not display it.
				if (ProfileTitle == "EMPTY")
				{
					ProfileTitle = null;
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
			catch (WebException)
			{
				PrirodexNotReachableModalPopup();
			}
			catch (Exception exception)
			{
				ShowGenericErrorModalPopup(exception);
			}
		}

		/// <summary>
		/// Builds both the physical address and the contact list from a single CRM contact-details
		/// response.
		/// </summary>
		private async Task GetPhysicalAndContactAddresses()
		{
			var response = await BillingManager.GetCRMContactDetailsAsync(BillAccount.ContactId, 0, 1, nameof(AccountSettingsViewModel), nameof(GetPhysicalAndContactAddresses));

			var streetAddressResponse = response.Payload.Addresses.StreetAddress;
			// Joins number and name with a space, for example "12" and "Oak Rd" give "12 Oak Rd".
			// If the street address is missing, Address and every other field of PhysicalAddress
			// become null.
			var streetAddress = streetAddressResponse != null ? $"{streetAddressResponse?.StreetNumber} {streetAddressResponse?.StreetName}" : null;

			PhysicalAddress = new AddressViewModel
			{
				Address = streetAddress,
				City = streetAddressResponse?.City,
				Code = streetAddressResponse?.Postalcode,
				Suburb = streetAddressResponse?.Suburb
			};

			var electronicAddressResponse = response.Payload.Addresses.ElectronicAddress;

			var list = new List<BillingContactDetailsViewModel>();

			// Each electronic address becomes one contact row, and its raw type string is mapped
			// to a BillingContactType.
			foreach (var electronicAddress in electronicAddressResponse)
			{
				list.Add(new BillingContactDetailsViewModel
				{
					Value = electronicAddress.ElectronicAddressValue,
					BillingContactType = BillingContactType.GetBillingContactType(electronicAddress.ElectronicAddressType)
				});
			}
			// The whole collection is replaced rather than updated in place, so bindings are
			// notified through the ContactDetails property.
			ContactDetails = new ObservableCollection<BillingContactDetailsViewModel>(list);
		}

		private async Task GetBillingAddress()
		{
			var response = await BillingManager.GetCustomerBillingAccountInformationAsync(BillAccount.ServiceId, BillAccount.Source, nameof(AccountSettingsViewModel));
			// Only the first account information entry is used. If the list is empty or any step
			// in the chain is null, addressInformation is null and every field below becomes null.
			var addressInformation = response.AccountInformations.FirstOrDefault()?.BaDetails?.AddressInformation;

			BillingAddress = new AddressViewModel
			{
				Address = FormatAddress(addressInformation?.PhysicalStreetNumber, addressInformation?.PhysicalStreetName),
				City = addressInformation?.PhysicalTown,
				Code = addressInformation?.PhysicalPostalCode,
				Suburb = addressInformation?.PhysicalSuburb
			};
		}


		/// <summary>
		/// Index of the active tab: 0 personal, 1 billing address, 2 physical address, 3 contact
		/// details.
		/// </summary>
		public int SelectedIndex { get { return _selectedIndex; } set { SetProperty(ref _selectedIndex, value); } }

		public bool PersonalDetailsIsSelected
		{
			get { return _personalDetailsIsSelected; }
			set { SetProperty(ref _personalDetailsIsSelected, value); }
		}

		public bool BillingAddressIsSelected
		{
			get { return _billingAddressIsSelected; }
			set { SetProperty(ref  _billingAddressIsSelected, value); }
		}

		public bool PhysicalAddressIsSelected
		{
			get { return _physicalAddressIsSelected; }
			set { SetProperty(ref _physicalAddressIsSelected, value); }
		}

		public bool ContactDetailsIsSelected
		{
			get { return _contactDetailsIsSelected; }
			set { SetProperty(ref _contactDetailsIsSelected, value); }
		}

		/// <summary>
		/// The command is created on first access and then cached. Every tab command follows the
		/// same pattern: set the index, set exactly one selection flag, then navigate.
		/// </summary>
		public MvxCommand PersonalDetailsCommand =>
			_personalDetailsCommand ?? (_personalDetailsCommand = new MvxCommand(() =>
			{
				SelectedIndex = 0;
				PersonalDetailsIsSelected = true;
				BillingAddressIsSelected = false;
				PhysicalAddressIsSelected = false;
				ContactDetailsIsSelected = false;

				// The personal tab sends a dictionary with the keys title, firstname, lastname and
				// idnumber, so the receiving view model must read those keys.
				var data = new Dictionary<string, string>
				{
					{"title", ProfileTitle},
					{"firstname", FirstName},
					{"lastname", LastName},
					{"idnumber", IdNumber},
				};

				ShowViewModel<AccountSettingsPersonalDetailsViewModel>(new
				{
					tabData = JsonConvert.SerializeObject(data),
					accountNumber = AccountNumber,
					accountTitle = BillAccount.Title
				});
			}));

		public MvxCommand BillingAddressCommand =>
			_billingAddressCommand ?? (_billingAddressCommand = new MvxCommand(() =>
			{
				SelectedIndex = 1;
				PersonalDetailsIsSelected = false;
				BillingAddressIsSelected = true;
				PhysicalAddressIsSelected = false;
				ContactDetailsIsSelected = false;

				// Sends the current BillingAddress object serialized as JSON; the receiving view
				// gets a copy in text form, not this object.
				ShowViewModel<AccountSettingsBillingAddressViewModel>(new
				{
					tabData = JsonConvert.SerializeObject(BillingAddress),
					accountNumber = AccountNumber,
					accountTitle = BillAccount.Title
				});
			}));

		public MvxCommand PhysicalAddressCommand =>
			_physicalAddressCommand ?? (_physicalAddressCommand = new MvxCommand(() =>
			{
				SelectedIndex = 2;
				PersonalDetailsIsSelected = false;
				BillingAddressIsSelected = false;
				PhysicalAddressIsSelected = true;
				ContactDetailsIsSelected = false;

				ShowViewModel<AccountSettingsPhysicalAddressViewModel>(new
				{
					tabData = JsonConvert.SerializeObject(PhysicalAddress),
					accountNumber = AccountNumber,
					accountTitle = BillAccount.Title
				});
			}));

		public MvxCommand ContactDetailsCommand =>
			_contactDetailsCommand ?? (_contactDetailsCommand = new MvxCommand(() =>
			{
				SelectedIndex = 3;
				PersonalDetailsIsSelected = false;
				BillingAddressIsSelected = false;
				PhysicalAddressIsSelected = false;
				ContactDetailsIsSelected = true;

				// Serializes the entire contact collection, so each item's Value and
				// BillingContactType go into the JSON.
				ShowViewModel<AccountSettingsContactDetailsViewModel>(new
				{
					tabData = JsonConvert.SerializeObject(ContactDetails),
					accountNumber = AccountNumber,
					accountTitle = BillAccount.Title
				});
			}));

		/// <summary>
		/// Closes the account settings screen through a presentation hint instead of navigating to
		/// another view model.
		/// </summary>
		public IMvxCommand PopAccountSettings => _popAccountSettings ?? (_popAccountSettings = new MvxCommand(() =>
		{
			ChangePresentation(new ClosePresentationHint { CloseType = CloseType.PopAccountSettings });
		}));

		/// <summary>
		/// Returns null only when both parts are null. If only one part is present the other is
		/// written as empty, so a null number and "Oak Rd" give " Oak Rd" with a leading space.
		/// </summary>
		private string FormatAddress(string physicalStreetNumber, string physicalStreetName)
		{
			return physicalStreetNumber == null && physicalStreetName == null
			    ? null 
			    : $"{physicalStreetNumber} {physicalStreetName}";
		}
	}

	/// <summary>
	/// Bindable address with four text fields. It is filled by the loads above and serialized into
	/// tab data.
	/// </summary>
	public class AddressViewModel : MvxViewModel
	{
		private string _address;
		private string _city;
		private string _code;
		private string _suburb;

		public string Address
		{
			get { return _address; }
			set { SetProperty(ref _address, value); }
		}

		public string City
		{
			get { return _city; }
			set { SetProperty(ref _city, value); }
		}

		public string Code
		{
			get { return _code; }
			set { SetProperty(ref _code, value); }
		}

		public string Suburb
		{
			get { return _suburb; }
			set { SetProperty(ref _suburb, value); }
		}
	}

	/// <summary>
	/// One contact row, holding the contact's value and its type.
	/// </summary>
	public class BillingContactDetailsViewModel : MvxViewModel
	{
		private string _value;
		private BillingContactType _billingContactType;

		public BillingContactDetailsViewModel() { }

		public string Value
		{
			get { return _value; }
			set { SetProperty(ref _value, value); }
		}

		/// <summary>
		/// Derived from the contact type, so it has no backing field and depends on the setter
		/// below for change notifications.
		/// </summary>
		public string PlaceHolderText => BillingContactType.DisplayName;

		public BillingContactType BillingContactType
		{
			get { return _billingContactType; }
			set
			{
				// SetProperty returns true only when the value actually changed. In that case the
				// placeholder text is announced as well, so a view bound to it refreshes.
				if (SetProperty(ref _billingContactType, value))
				{
					RaisePropertyChanged(() => PlaceHolderText);
				}
			}
		}
	}
}
