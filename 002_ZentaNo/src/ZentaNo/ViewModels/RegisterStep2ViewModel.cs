/*
 * Final registration step: it verifies the OTP sent for the new account, then logs that user in
 * with the password carried over from the first step and routes them onward. Init receives the
 * username, first name and password from the navigation parameters of RegisterStep1ViewModel.
 * After verification, LogUserInAsync signs in, clears the cache and stores the profile and login
 * settings. NavigateForwardAsync then loads the linked accounts and opens either account linking
 * or the logged-in tabs. A resend command asks the server for a fresh code and shows its message.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using MvvmValidation;
using System.Linq;
using ZentaNo.Exceptions;

namespace ZentaNo.ViewModels
{
	public class RegisterStep2ViewModel : BaseValidationViewModel
	{
		// Text fields
		private string _username;
		private string _password;
		private string _firstName;
		private string _otp;

		/// <summary>
		/// GoogleAnalytics title
		/// </summary>
		public override string GoogleAnalyticsTitle 
		{
			get
			{
				return "OTP Sent | Register Step 2";
			}
		}

		protected IUserAccountManager UserAccountManager { get; }

		public RegisterStep2ViewModel(IUserAccountManager userAccountManager)
		{
			UserAccountManager = userAccountManager;
		}

		public void Init(string username, string firstname, string password)
		{
			Username = username;
			FirstName = firstname;
			Password = password;
			Title = "Register";
		}

		public string Username
		{
			get { return _username; }
			set { SetProperty(ref _username, value); }
		}

		public string Password
		{
			get { return _password; }
			set { SetProperty(ref _password, value); }
		}

		public string FirstName
		{
			get { return _firstName; }
			set { SetProperty(ref _firstName, value); }
		}

		/// <summary>
		/// Verify OTP code, returns result
		/// </summary>
		private IMvxAsyncCommand _submitCommand;
		public IMvxAsyncCommand SubmitCommand
		{
			get
			{
				return _submitCommand ?? (_submitCommand = new MvxAsyncCommand(async () =>
				{
					if (Validate())
					{
						try
						{	
							IsBusy = true;

							// Order matters: the code is verified first, then LogUserInAsync signs
							// in, and only then does NavigateForwardAsync ask for account data. A
							// failure in verification or login lands in the catches below and
							// skips navigation.
							await UserAccountManager.VerifyRegistrationOTPAsync(OTP, Username, viewName: nameof(RegisterStep2ViewModel));

							await LogUserInAsync();

							// NavigateForwardAsync catches every exception itself and shows its
							// own popups, so nothing from it reaches the catches below.
							await NavigateForwardAsync();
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
		/// Resends the OTP code
		/// </summary>
		private IMvxCommand _resendOTPCommand;
		public IMvxCommand ResendOTPCommand
		{
			get
			{
				// Built as an MvxCommand around an async lambda, so Execute returns before the
				// request finishes; IsBusy tracks the request instead.
				return _resendOTPCommand ?? (_resendOTPCommand = new MvxCommand(async () =>
				{
					try
					{
						IsBusy = true;

						var resendMessage = await UserAccountManager.ResendRegistrationOTPAsync(Username, viewName: nameof(RegisterStep2ViewModel));

						if (!string.IsNullOrWhiteSpace(resendMessage))
						{
							// Dismiss activity indicator first before showing modalpopup, else Android will show an exception
							InvokeOnMainThread(() =>
											   {
								ShowModalPopup("OTP Sent", resendMessage);
							});
						}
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
				}));
			}
		}

		/// <summary>
		/// Logins the user with the username and password, getting any relevant information from the server
		/// </summary>
		async private Task LogUserInAsync()
		{
			try
			{
				// An UnauthorizedException from login is swallowed, so registration continues; any
				// other exception propagates to SubmitCommand.
				await UserAccountManager.LoginAsync(Username, Password, nameof(RegisterStep2ViewModel));
			}
			catch(UnauthorizedException)
			{
				// You can still log in even if the verification of this particulor cellphone number has failed
			}

			// Cleared before the fresh services and profile are fetched.
			await ZentaNo.Helpers.CacheHelper.ClearCacheAsync();

			var associatedServicesAwaitable = UserAccountManager.GetAssociatedServicesAsync(nameof(LoginViewModel), nameof(LogUserInAsync));
			var customerProfileAwaitable = UserAccountManager.GetMyProfileAsync(nameof(LoginViewModel));

			// Both requests run at the same time. Once WhenAll completes, reading Result no longer
			// blocks, and a failure in either request is rethrown here.
			await Task.WhenAll(associatedServicesAwaitable, customerProfileAwaitable);

			SettingsManager.SetProfile(new MyProfile() 
			                           { 
				FirstName = customerProfileAwaitable.Result.FirstName, 
				UserName = customerProfileAwaitable.Result.UserName,
				LastName = customerProfileAwaitable.Result.LastName,
				IdNumber = customerProfileAwaitable.Result.IdNumber,
				IdType = customerProfileAwaitable.Result.IdType,
							  });

			SettingsManager.SetRememberMe(false);
			SettingsManager.SetUserName(Username);
			SettingsManager.SetONNET(false);
		}

		/// <summary>
		/// Navigates the forward.
		/// </summary>
		async private Task NavigateForwardAsync()
		{
			try
			{
				IsBusy = true;

				// Fetches the profile a second time. It overwrites the profile stored by
				// LogUserInAsync and replaces the saved username with the server's value.
				var customerAssociatedAccountsAwaitable = await UserAccountManager.GetAssociatedAccountsAsync(nameof(RegisterStep2ViewModel), nameof(NavigateForwardAsync));
				var customerProfileAwaitable = await UserAccountManager.GetMyProfileAsync(nameof(LoginViewModel)).ConfigureAwait(false);

				SettingsManager.SetProfile(new MyProfile() 
										   { 
					FirstName = customerProfileAwaitable.FirstName, 
					UserName = customerProfileAwaitable.UserName,
					LastName = customerProfileAwaitable.LastName,
					IdNumber = customerProfileAwaitable.IdNumber,
					IdType = customerProfileAwaitable.IdType,
				});

				SettingsManager.SetUserName(customerProfileAwaitable.UserName);

				SettingsManager.SetONNET(false);

				// show linking accounts
				if (customerAssociatedAccountsAwaitable == null || !customerAssociatedAccountsAwaitable.Any())
				{
					ShowViewModel<LinkAccountStep1ViewModel>();
				}
				else
				{
					// Everyting is in order, carry on lets go :)
					ShowViewModel<LoggedInTabViewModel>();
				}	
			}
			catch(NotConnectedException)
			{
				ShowNotConnectedModalPopup();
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
				// This clears IsBusy before the finally block in SubmitCommand runs.
				IsBusy = false;
			}
		}

		/// <summary>
		/// OTP for verification
		/// </summary>
		public string OTP
		{
			get { return _otp; }
			set 
			{
				if (SetProperty(ref _otp, value))
				{
					SetError(() => OTP, false);
				}
			}
		}

		/// <summary>
		/// True for null, empty or whitespace-only codes.
		/// </summary>
		public bool OTPEmpty
		{
			get { return string.IsNullOrWhiteSpace(OTP); }
		}

		/// <summary>
		/// Wire up validation rules
		/// </summary>
		protected override void ConfigureValidation()
		{
			// Validate in SubmitCommand fails while OTP has no value, so no server call is made.
			Validator.AddRequiredRule(() => OTP, "Oops, you need that OTP to continue");
		}
	}
}
