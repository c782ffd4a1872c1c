/*
 * Collects a preferred contact number and optional email, checks them against the rules set in
 * ConfigureValidation, then raises a support case for the current bill's contact and shows the
 * returned case reference in a popup. Init must run before either command, because the case type,
 * the case text and the previous tab's details all come from it. Both commands build the same case
 * and differ only in where they go afterwards: one closes this screen, and the other reopens the
 * account settings tab the user came from. Each command maps known exception types to matching
 * popups and clears IsBusy in finally.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using MvvmValidation;

namespace ZentaNo.ViewModels
{
	public class AccountSettingsCaseContactViewModel : BaseValidationViewModel
	{
		/// <summary>
		/// Case type and case text given at Init; both go straight into CreateCaseAsync.
		/// </summary>
		private CaseType _caseType;
		private string _caseString;
		/// <summary>
		/// Tab, tab data, account number and title given at Init; only the tablet command reads
		/// them, to reopen that tab with the same values.
		/// </summary>
		private AccountSettingsTab _previousTab;
		private string _tabData;
		private string _accountNumber;
		private string _accountTitle;
		private string _contactNumber;
		private string _contactEmail;

		public override string GoogleAnalyticsTitle { get { return "Create Case Contact Details | Account Settings"; } }

		protected IBillingManager BillingManager { get; }
		protected ICaseManager CaseManager { get; }

		public AccountSettingsCaseContactViewModel(IBillingManager billingManager, ICaseManager caseManager)
		{
			BillingManager = billingManager;
			CaseManager = caseManager;
		}

		/// <summary>
		/// Stores the navigation values without checking them, so a null case text or tab data is
		/// passed on as it is.
		/// </summary>
		public void Init(AccountSettingsTab previousTab, string tabData, string accountNumber, string accountTitle, CaseType caseType, string caseString)
		{
			_caseType = caseType;
			_caseString = caseString;
			_previousTab = previousTab;
			_tabData = tabData;
			_accountNumber = accountNumber;
			_accountTitle = accountTitle;
		}

		public string Header { get { return "Preferred Contact Details"; } }

		public string ContactNumber
		{
			get { return _contactNumber; }
			set { SetProperty(ref _contactNumber, value); }
		}

		public string ContactEmail
		{
			get { return _contactEmail; }
			set { SetProperty(ref _contactEmail, value); }
		}

		private IMvxAsyncCommand _requestChangeMobileCommand;

		public IMvxAsyncCommand RequestChangeMobileCommand
		{
			get
			{
				// The command is built on first read and then cached, so every binding shares one
				// instance.
				return _requestChangeMobileCommand ?? (_requestChangeMobileCommand = new MvxAsyncCommand(async () =>
				{
					// Validate runs the rules from ConfigureValidation; when any rule fails,
					// nothing else happens and no request is made.
					if (Validate())
					{
						// IsBusy is raised before the awaits and cleared in finally, whether the
						// case is created or an exception is mapped to a popup.
						try
						{
							IsBusy = true;

							var myBillItem = await BillingManager.GetMyBillItemModelAsync();
							var referenceNumber = await CaseManager.CreateCaseAsync(_caseType, myBillItem.ContactId, myBillItem.Source, "AccountSettingsCaseContactViewModel", null, _caseString, "Please contact the customer on " + ContactNumber + (!string.IsNullOrEmpty(ContactEmail) ? " or " + ContactEmail : ""));

							// Close viewmodel on this thread first then go to other thread
							if (App.OS == OS.Android)
							{
								NavigateBackCommand.Execute();
							}
							else
							{
								GoBack.Execute();
							}

							// Show an alert once it has closed
							InvokeOnMainThread(() => { ShowModalPopup("Success", "Case reference number: " + referenceNumber); });
						}
						catch (NotConnectedException exception) { ShowNotConnectedModalPopup(); }
						catch (NotLoggedInException exception) { LoginSessionExpiredCommand.Execute(); }
						catch (WebServiceException exception) { ShowWebServiceErrorModalPopup(exception); }
						catch (Exception exception) { ShowGenericErrorModalPopup(exception); }
						finally { IsBusy = false; }
					}
				}));
			}
		}


		private IMvxAsyncCommand _requestChangeTabletCommand;

		public IMvxAsyncCommand RequestChangeTabletCommand
		{
			get
			{
				// Same validation and case creation as the mobile command, but afterwards it shows
				// the previous account settings tab instead of closing this screen.
				return _requestChangeTabletCommand ?? (_requestChangeTabletCommand = new MvxAsyncCommand(async () =>
				{
					if (Validate())
					{
						try
						{
							IsBusy = true;

							var myBillItem = await BillingManager.GetMyBillItemModelAsync();
							var referenceNumber = await CaseManager.CreateCaseAsync(_caseType, myBillItem.ContactId, myBillItem.Source, "AccountSettingsCaseContactViewModel", null, _caseString, "Please contact the customer on " + ContactNumber + (!string.IsNullOrEmpty(ContactEmail) ? " or " + ContactEmail : ""));

							// Show previous tab
							switch (_previousTab)
							{
								// A tab value not listed here shows no screen, yet the success
								// popup still appears.
								case AccountSettingsTab.PersonalDetails:
									// Each branch passes the stored tab data, account number and
									// title back, so the reopened tab shows the same account.
									ShowViewModel<AccountSettingsPersonalDetailsViewModel>(new { tabData = _tabData, accountNumber = _accountNumber, accountTitle = _accountTitle });
									break;
								case AccountSettingsTab.BillingAddress:
									ShowViewModel<AccountSettingsBillingAddressViewModel>(new { tabData = _tabData, accountNumber = _accountNumber, accountTitle = _accountTitle });
									break;
								case AccountSettingsTab.PhysicalAddress:
									ShowViewModel<AccountSettingsPhysicalAddressViewModel>(new { tabData = _tabData, accountNumber = _accountNumber, accountTitle = _accountTitle });
									break;
								case AccountSettingsTab.ContactDetails:
									ShowViewModel<AccountSettingsContactDetailsViewModel>(new { tabData = _tabData, accountNumber = _accountNumber, accountTitle = _accountTitle });
									break;
							}

							// Show an alert once it has closed
							InvokeOnMainThread(() => { ShowModalPopup("Success", "Case reference number: " + referenceNumber); });
						}
						catch (NotConnectedException exception) { ShowNotConnectedModalPopup(); }
						catch (NotLoggedInException exception) { LoginSessionExpiredCommand.Execute(); }
						catch (WebServiceException exception) { ShowWebServiceErrorModalPopup(exception); }
						catch (Exception exception) { ShowGenericErrorModalPopup(exception); }
						finally { IsBusy = false; }
					}
				}));
			}
		}
		
		protected override void ConfigureValidation()
		{
			// An empty or missing number fails here with this message.
			Validator.AddRequiredRule(() => ContactNumber, "How can we get hold of you");
			// An empty number passes this rule, so only the required message shows for it; a
			// non-empty number must pass MobileNumberValidator.
			Validator.AddRule(() => ContactNumber, () => RuleResult.Assert(string.IsNullOrEmpty(ContactNumber) || MobileNumberValidator.FormatIsValid(ContactNumber), "Contact number format incorrect"));
			// Email is optional: empty passes, and anything else must pass EmailValidator.
			Validator.AddRule(() => ContactEmail, () => RuleResult.Assert(string.IsNullOrEmpty(ContactEmail) || EmailValidator.FormatIsValid(ContactEmail), "Email format incorrect"));
		}
	}
}
