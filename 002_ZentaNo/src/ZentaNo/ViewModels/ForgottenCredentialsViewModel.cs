/*
 * Collects an ID type and number, validates them, and asks the account manager for the credentials
 * linked to that identity. IdTypes feeds the picker and ConfigureValidation sets the rules.
 * SendCredentialsCommand validates before it starts the async lookup. A non-blank email opens the
 * sent-confirmation screen with the email as a parameter, and failures go to the matching popup or
 * session handling.
 */
using MvvmValidation;
using ZentaNo.Models;
using System.Collections.Generic;
using MvvmCross.Platform;
using ZentaNo.Managers;
using ZentaNo.Helpers;
using ZentaNo.Exceptions;
using ZentaNo.Enumerations;

using ZentaNo.ViewModels;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using System;

namespace ZentaNo.ViewModels
{
	public class ForgottenCredentialsViewModel : BaseValidationViewModel
	{

        public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Forgotten Credentials";
			}
		}

		protected IUserAccountManager UserAccountManager { get; private set; }


		public ForgottenCredentialsViewModel(IUserAccountManager userAccountManager)
		{
			UserAccountManager = userAccountManager;
		}

		public void Init()
		{
			Title = "Forgot username";
		}

		/// <summary>
		/// Gets the identity number.
		/// </summary>
		/// <value>The identity number.</value>
		private string _idNumber;
		public string IdNumber
		{
			get
			{
				return _idNumber;
			}
			set
			{
				// This runs only when SetProperty reports a change, and unlike SelectedIdType it
				// does not call Validate here.
				if (SetProperty(ref _idNumber, value))
				{
					SetError(() => IdNumber, false);
				}
			}
		}

		/// <summary>
		/// Gets the id types.
		/// </summary>
		/// <value>The id types.</value>
		public List<DropDownItem> IdTypes
		{
			get
			{
				// A fresh list with new items is built on each read. The Tag strings must match
				// the ones compared in ConfigureValidation.
				List<DropDownItem> idTypes = new List<DropDownItem>();

				idTypes.Add(new DropDownItem
				{
					Id = 1,
					Title = "South African ID Number",
					Tag = "SA ID"
				});
				idTypes.Add(new DropDownItem
				{
					Id = 2,
					Title = "Passport Number",
					Tag = "Passport"
				});
				idTypes.Add(new DropDownItem
				{
					Id = 3,
					Title = "Refugee number",
					Tag = "Refugee"
				});


				return idTypes;
			}
		}

		/// <summary>
		/// Gets or sets the type of the selected identifier.
		/// </summary>
		/// <value>The type of the selected identifier.</value>
		private DropDownItem _selectedIdType;
		public DropDownItem SelectedIdType
		{
			get
			{
				return _selectedIdType;
			}
			set
			{
				if (SetProperty(ref _selectedIdType, value))
				{
					// Only the type is validated on change, so its required-error updates at once.
					Validate(() => SelectedIdType);
				}
			}
		}

		protected override void ConfigureValidation()
		{
			Validator.AddRequiredRule(() => SelectedIdType, "What's your ID type?");
			Validator.AddRequiredRule(() => IdNumber, "Identification field can't be empty");
			// This is a second rule on IdNumber. An SA ID must pass SAIDValidator, while passport
			// and refugee numbers only need to be non-blank. With no type selected every branch is
			// false, so this rule fails as well as the required rule for the type.
			Validator.AddRule(nameof(IdNumber), () => RuleResult.Assert(

				(SelectedIdType?.Tag == "SA ID" && SAIDValidator.IsValid(IdNumber))
				|| (SelectedIdType?.Tag == "Passport" && !string.IsNullOrWhiteSpace(IdNumber))
				|| (SelectedIdType?.Tag == "Refugee" && !string.IsNullOrWhiteSpace(IdNumber)),

				"This is not a valid ID/Passport/Refugee number"));
		}

		private IMvxAsyncCommand _sendCredentialsCommand;
		public IMvxAsyncCommand SendCredentialsCommand
		{
			get
			{
				return _sendCredentialsCommand ?? (_sendCredentialsCommand = new MvxAsyncCommand(async () =>
				{
					// The lookup is skipped entirely when Validate returns false.
					if (Validate())
					{
						await SendCredentialsAsync().ConfigureAwait(false);
					}
				}));
			}
		}

		private async Task SendCredentialsAsync()
		{
			try
			{
				// IsBusy is reset in finally, so it clears on success, on each handled exception,
				// and when no email comes back.
				IsBusy = true;

				// Validation required SelectedIdType, so it is set here. Its Tag string is sent
				// together with this class's name.
				string email = await UserAccountManager.GetCredentialsAsync(SelectedIdType.Tag, IdNumber, nameof(ForgottenCredentialsViewModel));

                // A blank email is treated as no result, and the user stays on this screen with no
                // message.
                if (!string.IsNullOrWhiteSpace(email))
                {
                    NavigateToForgottenCredentialsSent(email);
                }
            }
			catch (NotConnectedException)
			{
				ShowNotConnectedModalPopup();
			}
			catch (NotLoggedInException)
			{
				// An expired session is handed to the shared login-expired command.
				LoginSessionExpiredCommand.Execute();
			}
			catch (WebServiceException e)
			{
				ShowWebServiceErrorModalPopup(e);
			}
			catch (Exception e)
			{
				ShowGenericErrorModalPopup(e);
			}
			finally
			{
				IsBusy = false;
			}
		}

		public void NavigateToForgottenCredentialsSent(string email)
		{
			ShowViewModel<ForgottenCredentialsSentViewModel>(new { email = email });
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


	}
}
