/*
 * Third step of the password reset. It takes the OTP and username passed in through Init, collects
 * a new password and its confirmation, and sends them to IForgotPasswordManager. Four nullable
 * indicator properties recompute the password checks on each read and are re-raised whenever
 * NewPassword changes. SetPasswordCommand runs the rules from ConfigureValidation first and calls
 * the manager only if they pass; a non-blank response moves on to step 4 with the username and new
 * password. Failures are routed by exception type to the base class popups or the session-expired
 * command.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
	public class ForgotPasswordStep3ViewModel : BaseValidationViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Forgot Password Step 3";
			}
		}

		/// <summary>
		/// Set by Init from the navigation values and used only in the ChangeForgotOTPAsync call.
		/// </summary>
		private string OTP { get; set; }
		private string Username { get; set; }

		protected IForgotPasswordManager ForgotPasswordManager { get; private set; }

		public ForgotPasswordStep3ViewModel(IForgotPasswordManager forgotPasswordManager)
		{
			ForgotPasswordManager = forgotPasswordManager;
		}

		public void Init(string otp, string username)
		{
			OTP = otp;
			Username = username;
			Title = "Forgot password";
		}

		private string _newPassword;
		public string NewPassword
		{
			get { return _newPassword; }
			set
			{
				// Runs only on a real change: the four indicators are re-raised so their bindings
				// read them again, and the NewPassword error state is reset through SetError.
				if (SetProperty(ref _newPassword, value))
				{
					RaisePropertyChanged(() => PasswordHasOneLetter);
					RaisePropertyChanged(() => PasswordHasOneCapital);
					RaisePropertyChanged(() => PasswordHasOneNumber);
					RaisePropertyChanged(() => PasswordHasEightCharacters);
					SetError(() => NewPassword, false);
				}
			}
		}

		private string _confirmNewPassword;
		public string ConfirmNewPassword
		{
			get { return _confirmNewPassword; }
			set
			{
				if (SetProperty(ref _confirmNewPassword, value))
				{
					SetError(() => ConfirmNewPassword, true);
				}
			}
		}

		/// <summary>
		/// Null until NewPassword has been set, which gives the view a neutral third state; an
		/// empty string is not null, so it is checked. After that the validator runs again on every
		/// read, and the other three indicators follow the same pattern.
		/// </summary>
		public bool? PasswordHasOneLetter
		{
			get
			{
				if (NewPassword == null)
					return null;
				
				return PasswordValidator.GetValidationResult(NewPassword).HasOneLetter;
			}
		}
		public bool? PasswordHasOneCapital
		{
			get
			{
				if (NewPassword == null)
					return null;
				
				return PasswordValidator.GetValidationResult(NewPassword).HasOneCapitalLetter;
			}
		}
		public bool? PasswordHasOneNumber
		{
			get
			{
				if (NewPassword == null)
					return null;

				return PasswordValidator.GetValidationResult(NewPassword).HasOneNumber;
			}
		}
		public bool? PasswordHasEightCharacters
		{
			get
			{
				if (NewPassword == null)
					return null;

				return PasswordValidator.GetValidationResult(NewPassword).HasEightCharacters;
			}
		}

		private IMvxAsyncCommand _setPasswordCommand;
		public IMvxAsyncCommand SetPasswordCommand
		{
			get
			{
				return _setPasswordCommand ?? (_setPasswordCommand = new MvxAsyncCommand(async () => 
				{ 
					try
					{
						// IsBusy is raised only after validation passes, so failed validation
						// never sets the busy flag; the finally block clears it in every case.
						if(Validate())
						{
							IsBusy = true;

							var response = await ForgotPasswordManager.ChangeForgotOTPAsync(OTP, Username, NewPassword, nameof(ForgotPasswordStep3ViewModel));

							// A null or whitespace response leaves the user on this screen with no
							// message.
							if (!string.IsNullOrWhiteSpace(response))
							{
								// The new password is passed forward so step 4 can hand it to the
								// login screen.
								ShowViewModel<ForgotPasswordStep4ViewModel>(new { username = Username, password = NewPassword });
							}
						}
					}
					catch (NotConnectedException)
					{
						ShowNotConnectedModalPopup();
					}
					catch(NotLoggedInException)
					{
						// Runs the base class session-expired sequence instead of showing a popup.
						LoginSessionExpiredCommand.Execute();
					}
					catch(WebServiceException webServiceException)
					{
						ShowWebServiceErrorModalPopup(webServiceException);
					}
					catch(Exception generic)
					{
						// This general clause comes last so the specific exception types above get
						// their own handling.
						ShowGenericErrorModalPopup(generic);
					}
					finally
					{
						IsBusy = false;
					}
				}));
			}
		}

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

		protected override void ConfigureValidation()
		{
			// The required rule and the format rule both target NewPassword, so either one can
			// mark it invalid.
			Validator.AddRequiredRule(() => NewPassword, "Password can't be empty");
			Validator.AddRule(() => NewPassword,
				() =>
				{
					return RuleResult.Assert(PasswordValidator.FormatIsValid(NewPassword), "Password format incorrect");
				});

			Validator.AddRequiredRule(() => ConfirmNewPassword, "Confirm Password can't be empty");
			Validator.AddRule(() => ConfirmNewPassword,
				() =>
				{
					// Whitespace-only values fail here even when they are equal, and string Equals
					// is ordinal and case-sensitive, so "Abc12345" and "abc12345" do not match.
					return RuleResult.Assert(!string.IsNullOrWhiteSpace(NewPassword) && !string.IsNullOrWhiteSpace(ConfirmNewPassword) && NewPassword.Equals(ConfirmNewPassword), "The passwords don't match");
				});
		}
	}
}
