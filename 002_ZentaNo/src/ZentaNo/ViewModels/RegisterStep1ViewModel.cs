/*
 * First registration step: it collects contact, identity and password details, checks them against
 * MvvmValidation rules, and then asks the user account manager for a registration OTP. Each text
 * property clears its own error when its value changes, and the password also drives four live
 * strength indicators. When the OTP request succeeds, the name and email are stored as the local
 * profile and the flow moves to the OTP step, carrying the email, first name and password as
 * navigation parameters. The terms and conditions can be opened either in the shared web view or
 * on a dedicated page.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Helpers;
using System.Collections.Generic;
using ZentaNo.Models;
using MvvmValidation;
using System.Linq.Expressions;
using ZentaNo.Exceptions;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
	public class RegisterStep1ViewModel : BaseValidationViewModel
	{
		// Text fields
		private string _emailAddress;
		private string _confirmEmailAddress;
		private string _firstName;
		private string _surname;
		private string _idPassportNumber;
		private string _password;
		private string _confirmPassword;
		private bool _hearFromPrirodex;
		private string _telephoneNumber;
		private ZentaNo.Models.DropDownItem _selectedIdType;

		/// <summary>
		/// GoogleAnalytics title
		/// </summary>
		public override string GoogleAnalyticsTitle 
		{
			get
			{
				return "Personal Details | Register Step 1";
			}
		}

		protected IUserAccountManager UserAccountManager { get; private set; }

		public RegisterStep1ViewModel(IUserAccountManager userAccountManager)
		{
			UserAccountManager = userAccountManager;
		}

		/// <summary>
		/// Only sets the page title; this step takes no navigation parameters.
		/// </summary>
		public void Init()
		{
			Title = "Register";
		}

		/// <summary>
		/// Email address
		/// </summary>
		public string EmailAddress
		{
			get { return _emailAddress; }
			set 
			{
				if (SetProperty(ref _emailAddress, value))
				{
					SetError(() => EmailAddress, false);
				}
			}
		}

		/// <summary>
		/// Confirm Email address
		/// </summary>
		public string ConfirmEmailAddress
		{
			get { return _confirmEmailAddress; }
			set 
			{
				if (SetProperty(ref _confirmEmailAddress, value))
				{
					SetError(() => ConfirmEmailAddress, false);
				}
			}
		}

		/// <summary>
		/// First name
		/// </summary>
		public string FirstName
		{
			get { return _firstName; }
			set 
			{
				if (SetProperty(ref _firstName, value))
				{
					SetError(() => FirstName, false);
				}
			}
		}

		/// <summary>
		/// Surname
		/// </summary>
		public string Surname
		{
			get { return _surname; }
			set 
			{
				if (SetProperty(ref _surname, value))
				{
					SetError(() => Surname, false);
				}
			}
		}

		/// <summary>
		/// ID or Passport number
		/// </summary>
		public string IdPassportNumber
		{
			get { return _idPassportNumber; }
			set 
			{
				if (SetProperty(ref _idPassportNumber, value))
				{
					SetError(() => IdPassportNumber, false);
				}
			}
		}

		/// <summary>
		/// Password
		/// </summary>
		public string Password
		{
			get { return _password; }
			set 
			{
				// The four PasswordHas properties are computed from Password, so each change must
				// announce them for the strength indicators to refresh.
				if (SetProperty(ref _password, value))
				{
					RaisePropertyChanged(() => PasswordHasOneLetter);
					RaisePropertyChanged(() => PasswordHasOneCapital);
					RaisePropertyChanged(() => PasswordHasOneNumber);
					RaisePropertyChanged(() => PasswordHasEightCharacters);
					SetError(() => Password, false);
				}
			}
		}

		/// <summary>
		/// Confirm Password
		/// </summary>
		public string ConfirmPassword
		{
			get { return _confirmPassword; }
			set 
			{
				if (SetProperty(ref _confirmPassword, value))
				{
					SetError(() => ConfirmPassword, true);
				}
			}
		}

		/// <summary>
		/// Receive marketing information 
		/// </summary>
		public bool HearFromPrirodex
		{
			get { return _hearFromPrirodex; }
			set 
			{
				// The telephone rule depends on this flag, so toggling it clears any telephone
				// error left over from the previous setting.
				if (SetProperty(ref _hearFromPrirodex, value))
				{
					SetError(() => TelephoneNumber, false);
				}
			}
		}

		/// <summary>
		/// User's telephone number
		/// </summary>
		public string TelephoneNumber
		{
			get { return _telephoneNumber; }
			set 
			{
				if (SetProperty(ref _telephoneNumber, value))
				{
					SetError(() => TelephoneNumber, false);
				}
			}
		}

		/// <summary>
		/// Does the password have one letter? 
		/// </summary>
		public bool? PasswordHasOneLetter
		{
			get 
			{ 
				// A null password, as before the user types anything, yields null rather than
				// false, so a bound indicator can show a neutral state. An empty string still goes
				// through the validator. The other three indicators follow the same pattern.
				if (this.Password == null)
					return null;

				return PasswordValidator.GetValidationResult(this.Password).HasOneLetter;
			}
		}

		/// <summary>
		/// Does the password have one capital letter?
		/// </summary>
		public bool? PasswordHasOneCapital
		{
			get 
			{ 
				if (this.Password == null)
					return null;

				return PasswordValidator.GetValidationResult(this.Password).HasOneCapitalLetter; 
			}
		}

		/// <summary>
		/// Does the password have one number?
		/// </summary>
		public bool? PasswordHasOneNumber
		{
			get 
			{
				if (this.Password == null)
					return null;
				return PasswordValidator.GetValidationResult(this.Password).HasOneNumber; 
			}
		}

		/// <summary>
		/// Does the password have eight characters?
		/// </summary>
		public bool? PasswordHasEightCharacters
		{
			get 
			{ 
				if (this.Password == null)
					return null;

				return PasswordValidator.GetValidationResult(this.Password).HasEightCharacters; 
			}
		}

		/// <summary>
		/// The ID Types
		/// </summary>
		public List<DropDownItem> IdTypes 
		{
			get
			{
				// A new list is built on every read. The Tag values must match the strings tested
				// by the IdPassportNumber rule in ConfigureValidation, and they are also what
				// ContinueCommand sends to the server.
				var idTypes = new List<DropDownItem>();

				idTypes.Add(new DropDownItem()
				{
					Id = 1,
					Title = "South African ID Number",
					Tag = "SA ID",
				});

				idTypes.Add(new DropDownItem()
				{
					Id = 2,
					Title = "Passport Number",
					Tag = "Passport",
				});

				idTypes.Add(new DropDownItem()
				{
					Id = 3,
					Title = "Refugee number",
					Tag = "Refugee",
				});

				return idTypes;
			}
		}

		/// <summary>
		/// The selected ID Type
		/// </summary>
		public DropDownItem SelectedIdType 
		{
			get 
			{ 
				return _selectedIdType; 
			}
			set
			{
				// Validates this field as soon as a choice is made, so its error disappears
				// without waiting for Continue.
				if (SetProperty(ref _selectedIdType, value))
				{
					Validate(() => SelectedIdType);
				}
			}
		}

		/// <summary>
		/// Requests a registration OTP and moves on to the next step
		/// </summary>
		private IMvxAsyncCommand _continueCommand;
		public IMvxAsyncCommand ContinueCommand
		{
			get
			{
				return _continueCommand ?? (_continueCommand = new MvxAsyncCommand(async () =>
				{
					// Validation runs before the try block and before IsBusy is set. An invalid
					// form only shows field errors and makes no network call.
					if (Validate())
					{
						try
						{
							IsBusy = true;

							// SelectedIdType is not null here because its required rule passed.
							// tcsAccepted is always sent as true from this screen. The profile is
							// saved and navigation happens only if this request does not throw;
							// any exception skips both.
							await UserAccountManager.GetRegistrationOTPAsync(EmailAddress, FirstName, Surname,
																			 SelectedIdType.Tag, IdPassportNumber, Password, 
																			 HearFromPrirodex, TelephoneNumber,
																			 tcsAccepted: true, viewName: nameof(RegisterStep1ViewModel));
							// save profile details
							SettingsManager.SetProfile(new MyProfile() { FirstName = FirstName, LastName = Surname, UserName = EmailAddress });

							// The property names of the anonymous object are matched to the
							// parameter names of RegisterStep2ViewModel.Init, so renaming either
							// side breaks the hand-over.
							ShowViewModel<RegisterStep2ViewModel>(new { username = EmailAddress, firstname = FirstName, password = Password });
						}
						catch(NotConnectedException)
						{
							ShowNotConnectedModalPopup();
						}
						catch(NotLoggedInException)
						{
							LoginSessionExpiredCommand.Execute();
						}
						catch(WebServiceException ex)
						{
							ShowWebServiceErrorModalPopup(ex);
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
				}));
			}
		}

		/// <summary>
		/// Closes this page
		/// </summary>
		private IMvxCommand _closeCommand;
		public IMvxCommand CloseCommand
		{
			get
			{
				return _closeCommand ?? (_closeCommand = new MvxCommand(() =>
				{
					Close(this);
				}));
			}
		}

		/// <summary>
		/// Opens the terms and conditions webview
		/// </summary>
		private IMvxCommand _openTAndCCommand;
		public IMvxCommand OpenTAndCCommand
		{
			get
			{
				return _openTAndCCommand ?? (_openTAndCCommand = new MvxCommand(() =>
				{
					// Opens the terms in the shared web-view page. The go-back, analytics and
					// dismissal arguments tell that page how to report itself and how to close.
					ShowViewModel<GenericWebViewViewModel>(new { webViewLink = WebViewLink.TermsAndConditions, goBack = GenericWebViewGoBack.JustPopMe, 
																 analyticsTitle = WebViewLink.TermsAndConditions.ToAnalyticsTitle(),
																 dismissalType = DismissalType.Back,
							});
				}));
			}
		}

		private IMvxCommand _showTsAndCsCommand;
		public IMvxCommand ShowTsAndCsCommand
		{
			get
			{
				return _showTsAndCsCommand ?? (_showTsAndCsCommand = new MvxCommand(() =>
				{
					ShowViewModel<TermsAndConditionsViewModel>();
				}));
			}
		}

        /// <summary>
        /// Wire up validation rules
        /// </summary>
        protected override void ConfigureValidation()
        {
			// Email has a required rule and a format rule with the same message, so the user sees
			// the same text for blank and for malformed input.
			Validator.AddRequiredRule(() => EmailAddress, "Is your email format correct?");
			Validator.AddRule(() => EmailAddress, () =>
				RuleResult.Assert(EmailValidator.FormatIsValid(EmailAddress), "Is your email format correct?")
													 );
			Validator.AddRequiredRule(() => ConfirmEmailAddress, "Not matching the above just yet");
			Validator.AddRule(() => ConfirmEmailAddress, () =>
				RuleResult.Assert(EmailValidator.FormatIsValid(ConfirmEmailAddress), "Not matching the above just yet")
													 );
			Validator.AddRule(() => ConfirmEmailAddress, () => 
				RuleResult.Assert(!string.IsNullOrWhiteSpace(EmailAddress) && 
				                  !string.IsNullOrWhiteSpace(ConfirmEmailAddress) &&
						          EmailAddress.Equals(ConfirmEmailAddress), "Not matching the above just yet"));
			Validator.AddRequiredRule(() => FirstName, "You don't want to remain nameless");
			Validator.AddRequiredRule(() => Surname, "You don't want to remain nameless");
			Validator.AddRequiredRule(() => SelectedIdType, "What's your ID type?");

			// Passes only when a type is chosen and the number fits it. With "SA ID" the number
			// must satisfy SAIDValidator; with "Passport" or "Refugee" any non-blank text is
			// enough. With no type selected, the null-conditional Tag is null, every branch is
			// false and the rule fails.
			Validator.AddRule(() => IdPassportNumber,
			                                     () => RuleResult.Assert((SelectedIdType?.Tag == "SA ID" && SAIDValidator.IsValid(IdPassportNumber)) ||
			                                                             (SelectedIdType?.Tag == "Passport" && !string.IsNullOrWhiteSpace(IdPassportNumber)) ||
			                                                             (SelectedIdType?.Tag == "Refugee" && !string.IsNullOrWhiteSpace(IdPassportNumber)), "Help us find you on our systems"));

			Validator.AddRequiredRule(() => Password, "Remember the password!");

			Validator.AddRule(() => Password, () =>
				RuleResult.Assert(PasswordValidator.FormatIsValid(Password), "Remember the password!")
													 );
			Validator.AddRequiredRule(() => ConfirmPassword, "Not matching the above just yet");
			// Compares exactly, as the email rule does, so a trailing space in either field makes
			// the two passwords differ.
			Validator.AddRule(() => ConfirmPassword, () => 
				RuleResult.Assert(!string.IsNullOrWhiteSpace(Password) && 
				                  !string.IsNullOrWhiteSpace(ConfirmPassword) &&
						          Password.Equals(ConfirmPassword), "Not matching the above yet"));


			// The number is required only while HearFromPrirodex is true; otherwise the rule
			// always passes. For example, an empty number with the flag off is valid.
			Validator.AddRule(() => TelephoneNumber, () =>
			                  HearFromPrirodex ? RuleResult.Assert(!string.IsNullOrWhiteSpace(TelephoneNumber), "Telephone number can't be empty") : RuleResult.Valid());
        }
	}
}
