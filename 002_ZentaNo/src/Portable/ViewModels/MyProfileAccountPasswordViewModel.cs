using System;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    /// <summary>
    /// Changes the logged-in user's password (My Profile | Change password).
    /// </summary>
    public class MyProfileAccountPasswordViewModel : BaseValidationViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return "Change Password | My Profile"; }
        }

        protected IForgotPasswordManager ForgotPasswordManager { get; private set; }

        public MyProfileAccountPasswordViewModel(IForgotPasswordManager forgotPasswordManager)
        {
            ForgotPasswordManager = forgotPasswordManager;
        }

        public void Init()
        {
            Title = "Change password";
        }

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

        private string _newPassword;
        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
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

        private IMvxAsyncCommand _changePasswordCommand;
        public IMvxAsyncCommand ChangePasswordCommand
        {
            get
            {
                return _changePasswordCommand ?? (_changePasswordCommand = new MvxAsyncCommand(async () =>
                {
                    try
                    {
                        if (Validate())
                        {
                            IsBusy = true;

                            var message = await ForgotPasswordManager.ChangePasswordAsync(CurrentPassword, NewPassword, ConfirmNewPassword, nameof(MyProfileAccountPasswordViewModel));

                            // A remembered login keeps working with the new password.
                            if (SettingsManager.GetRememberMe())
                            {
                                SettingsManager.SetPassword(NewPassword);
                            }

                            ShowSuccessfulModal("Password changed", string.IsNullOrWhiteSpace(message) ? "Your password has been changed." : message);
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
            Validator.AddRequiredRule(() => CurrentPassword, "Current password can't be empty");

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
                    return RuleResult.Assert(!string.IsNullOrWhiteSpace(NewPassword) && !string.IsNullOrWhiteSpace(ConfirmNewPassword) && NewPassword.Equals(ConfirmNewPassword), "The passwords don't match");
                });
        }
    }
}
