/*
 * Adds a current-password field to the inherited new-password form and sends all three passwords
 * to the manager's change call. The command acts only when validation passes; it shows the
 * returned message, or a default one, and closes the screen. Each failure type gets its own popup
 * or the session-expired flow, and the busy flag is reset whether or not anything was sent.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    /// <summary>
    /// Changes the logged-in user's password (My Profile | Change password): the new password and its rules as in the
    /// forgot-password flow, with the current password.
    /// </summary>
    public class MyProfileAccountPasswordViewModel : ForgotPasswordStep3ViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return "Change Password | My Profile"; }
        }

        public MyProfileAccountPasswordViewModel(IForgotPasswordManager forgotPasswordManager) : base(forgotPasswordManager)
        {
        }

        public override void Start()
        {
            base.Start();
            Title = "Change password";
        }

        /// <summary>
        /// Whenever the value actually changes, its earlier validation error is cleared.
        /// SetProperty returns true only on a real change, so setting an equal value leaves the
        /// error as it is.
        /// </summary>
        private string _currentPassword;
        public string CurrentPassword
        {
            get { return _currentPassword; }
            set
            {
                if (SetProperty(ref _currentPassword, value))
                {
                    SetError(() => CurrentPassword, false);
                }
            }
        }

        private IMvxAsyncCommand _changePasswordCommand;
        public IMvxAsyncCommand ChangePasswordCommand
        {
            get
            {
                // The command is built on first read and then cached, so every binding shares one
                // instance.
                return _changePasswordCommand ?? (_changePasswordCommand = new MvxAsyncCommand(async () =>
                {
                    try
                    {
                        if (Validate())
                        {
                            IsBusy = true;

                            // The view model's own type name is passed as the view name.
                            var message = await ForgotPasswordManager.ChangePasswordAsync(CurrentPassword, NewPassword, ConfirmNewPassword, nameof(MyProfileAccountPasswordViewModel));

                            // A blank reply from the manager falls back to the default success
                            // text.
                            ShowSuccessfulModal("Password changed", string.IsNullOrWhiteSpace(message) ? "Your password has been changed." : message);
                            // The screen closes only after success; on any exception it stays
                            // open.
                            Close(this);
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
                    catch (WebServiceException webServiceException)
                    {
                        ShowWebServiceErrorModalPopup(webServiceException);
                    }
                    catch (Exception generic)
                    {
                        // Any exception not caught by the specific handlers above ends up here.
                        ShowGenericErrorModalPopup(generic);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }

        /// <summary>
        /// Adds the required rule for the current password, then runs the base class's validation
        /// setup.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => CurrentPassword, "Current password can't be empty");
            base.ConfigureValidation();
        }
    }
}
