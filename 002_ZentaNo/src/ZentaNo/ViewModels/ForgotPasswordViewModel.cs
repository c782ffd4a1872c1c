/*
 * First step of the password reset. It collects an email address, checks it against the rules in
 * ConfigureValidation, and then calls GetOTPAsync on IForgotPasswordManager. A non-blank response
 * moves on to step 2 with the email as the username. Exceptions are routed by type to the base
 * class popups or the session-expired command, and IsBusy is cleared in every case.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
	public class ForgotPasswordViewModel : BaseValidationViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Forgotten Password";
			}
		}

		protected IForgotPasswordManager ForgotPasswordManager { get; private set; }

		public ForgotPasswordViewModel(IForgotPasswordManager forgotPasswordManager)
		{
			ForgotPasswordManager = forgotPasswordManager;
			// The title is set in the constructor here, whereas the later steps set it in Init.
			Title = "Forgot password";
		}

		private string _emailAddress;
		public string EmailAddress
		{
			get { return _emailAddress; }
			set
			{
				// On a real change the error state is reset and EmptyEmailAddress is re-raised so
				// the view reads it again.
				if (SetProperty(ref _emailAddress, value))
				{
					SetError(() => EmailAddress, false);
					RaisePropertyChanged( () => EmptyEmailAddress );
				}
			}
		}

		public bool EmptyEmailAddress
		{
			// Reads the field directly: true for both null and "", but false for whitespace such
			// as " ".
			get { return string.IsNullOrEmpty(_emailAddress); }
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

		private IMvxAsyncCommand _resetPasswordCommand;
		public IMvxAsyncCommand ResetPasswordCommand
		{
			get
			{
				return _resetPasswordCommand ?? (_resetPasswordCommand = new MvxAsyncCommand(async () => 
				{ 
					try
					{
						if(Validate())
						{
							// Set only after validation passes; the finally block below clears it
							// again.
							IsBusy = true;

							var response = await ForgotPasswordManager.GetOTPAsync(EmailAddress, nameof(ForgotPasswordViewModel));

							// A null or whitespace response leaves the user here with no message.
							if (!string.IsNullOrWhiteSpace(response))
							{
								ShowViewModel<ForgotPasswordStep2ViewModel>(new { username = EmailAddress });
							}
						}
					}
					catch (NotConnectedException)
					{
						ShowNotConnectedModalPopup();
					}
					catch(NotLoggedInException)
					{
						LoginSessionExpiredCommand.Execute();
					}
					catch(WebServiceException webServiceException)
					{
						ShowWebServiceErrorModalPopup(webServiceException);
					}
					catch(Exception generic)
					{
						ShowGenericErrorModalPopup(generic);
					}
					finally
					{
						IsBusy = false;
					}
				}));
			}
		}

		protected override void ConfigureValidation()
		{
			Validator.AddRequiredRule(() => EmailAddress, "Email Address can't be empty");
			// The format check is delegated to EmailValidator; this rule and the required rule
			// above both target EmailAddress.
			Validator.AddRule(() => EmailAddress,
				() => RuleResult.Assert(EmailValidator.FormatIsValid(EmailAddress), "This is not a valid Email address"));
		}
	}
}
