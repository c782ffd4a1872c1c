/*
 * Second step of password recovery: it holds the username passed in at navigation, takes the
 * one-time code the user types, and asks the forgot-password manager to verify it. A non-blank
 * reply opens the third step with both the code and the username. A resend command asks for a
 * fresh code and shows the server's message. Both network commands set IsBusy while the call runs,
 * and they turn connection, session, web-service and other failures into popups.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using MvvmValidation;
using ZentaNo.Exceptions;

namespace ZentaNo.ViewModels
{
    public class ForgotPasswordStep2ViewModel : BaseValidationViewModel
    {
		// Text fields
		private string _otp;

		/// <summary>
		/// GoogleAnalytics title
		/// </summary>
		public override string GoogleAnalyticsTitle 
		{
			get
			{
				return "Forgot Password Step 2";
			}
		}

		/// <summary>
		/// Set only by Init. Both the verify call and the resend call send it, so Init must run
		/// before either command is used.
		/// </summary>
		private string Username
		{
			get;
			set;
		}

		protected IForgotPasswordManager ForgotPasswordManager { get; private set; }

		public ForgotPasswordStep2ViewModel(IForgotPasswordManager forgotPasswordManager)
        {
			ForgotPasswordManager = forgotPasswordManager;

            Title = "Forgot password";
        }

		public void Init(string username)
		{
			Username = username;
		}

		public string OTP
		{
			get { return _otp; }
			set 
			{
				// The field's error is cleared and EmptyOTP is announced only when the value
				// really changes. EmptyOTP is computed from OTP, so without this notification a
				// bound view would keep its old state.
				if (SetProperty(ref _otp, value))
				{
					SetError(() => OTP, false);
					RaisePropertyChanged(() => EmptyOTP);
				}
			}
		}
		public bool EmptyOTP
		{
			get { return string.IsNullOrWhiteSpace(OTP); }
		}

		/// <summary>
		/// Verify the OTP
		/// </summary>
		private IMvxAsyncCommand _submitCommand;
		public IMvxAsyncCommand SubmitCommand
		{
			get
			{
				// Created on first read and then cached, so every binding shares one command
				// instance.
				return _submitCommand ?? (_submitCommand = new MvxAsyncCommand(async () =>
				{
					try
					{
						// Validation runs the required rule from ConfigureValidation. With a blank
						// code nothing is sent.
						if (Validate())
						{
							IsBusy = true;
							var responseObject = await ForgotPasswordManager.VerifyOTPAsync(OTP, Username, nameof(ForgotPasswordStep2ViewModel));
							// A blank or null reply leaves the user on this page with no message.
							if (!string.IsNullOrWhiteSpace(responseObject))
							{
								ShowViewModel<ForgotPasswordStep3ViewModel>(new { otp = OTP, username = Username });
							}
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
						// Runs on success and after every caught failure, so the busy indicator is
						// cleared either way.
						IsBusy = false;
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
		/// Resends the otp, popping up a confirm dialog with the recieved message
		/// </summary>
		private IMvxAsyncCommand _resendOTP;
		public IMvxAsyncCommand ResendOTP
		{
			get
			{
				return _resendOTP ?? (_resendOTP = new MvxAsyncCommand(async () =>
				{
					try
					{
						IsBusy = true;
						var resendResponseMessage = await ForgotPasswordManager.ResendOTPAsync(Username, nameof(ForgotPasswordStep2ViewModel));
						if (!string.IsNullOrWhiteSpace(resendResponseMessage))
						{
							// Dismiss activity indicator first before showing modalpopup, else Android will show an exception
							InvokeOnMainThread(() =>
							                   {
								ShowModalPopup("OTP Sent", resendResponseMessage);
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

        protected override void ConfigureValidation()
        {
			// This is the only rule, so Validate in SubmitCommand fails while OTP has no value.
			Validator.AddRequiredRule(() => OTP, "OTP can't be empty");
        }
    }
}
