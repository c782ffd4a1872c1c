/*
 * Drives the one-time-code step of linking an account: the user enters a code sent to a mobile
 * number, then either submits it for verification or asks for a new one. Init must run first,
 * because both commands pass its stored association type, association id, friendly name and number
 * to the account manager, along with the user name from settings. Submit runs only when validation
 * passes and moves to step four on success. Both commands hold IsBusy while they run and turn
 * failures into popups.
 */
namespace ZentaNo.ViewModels
{
    using System;
    using System.Linq.Expressions;
    using System.Net;
    using System.Threading.Tasks;

    using MvvmCross.Core.ViewModels;

    using MvvmValidation;

    using ZentaNo.Exceptions;
    using ZentaNo.Helpers;
    using ZentaNo.Managers;

    public class LinkAccountStep3ViewModel : BaseValidationViewModel
    {
        /// <summary>
        /// Account service behind both the verify and resend calls, assigned once in the
        /// constructor.
        /// </summary>
        protected IUserAccountManager AccountManager;

        public LinkAccountStep3ViewModel(IUserAccountManager accountManager)
            : base()
        {
            AccountManager = accountManager;
            this.Title = "Link Accounts";
        }

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "OTP Sent | Existing Customer Step 3";
            }
        }

        public override void Start()
        {
            base.Start();
        }

        private string _associationIdType;
        private string _associationId;
        private string _friendlyName;
        private string _msisdn;
        /// <summary>
        /// Stores the values both commands forward; until it runs, all four fields stay null.
        /// </summary>
        public void Init(string associationIdType, string associationId, string friendlyName, string msisdn)
        {
            _associationIdType = associationIdType;
            _associationId = associationId;
            _friendlyName = friendlyName;
            _msisdn = msisdn;
        }

        public string MSISDN
        {
            get
            {
                return _msisdn;
            }
        }

        private string _otp;
        public string OTP
        {
            get
            {
                return _otp;
            }
            set
            {
                // SetProperty returns true only when the value changes, so the error flag is
                // cleared on a real edit, not when the same text is set again.
                if (SetProperty(ref _otp, value))
                {
                    // disables the previous set error message "OTP can't be empty" when changing the OTP.
                    this.SetError(() => this.OTP, false);
                }
            }
        }

        private IMvxCommand _submitOTPCommand;

        public IMvxCommand SubmitOTPCommand
        {
            get
            {
                // Built lazily on first read and cached, so every binding gets the same command
                // instance.
                return _submitOTPCommand ?? (_submitOTPCommand = new MvxAsyncCommand(async () =>
                {
                    // Validate fails when OTP is empty, per the required rule in
                    // ConfigureValidation; then nothing is sent and IsBusy stays untouched.
                    if (Validate())
                    {
                        try
                        {
                            IsBusy = true;
                            await AccountManager.LinkAccountMobileVerifyOTPAsync(SettingsManager.GetUserName(), _associationIdType, _associationId, OTP, MSISDN, _friendlyName, nameof(LinkAccountStep3ViewModel));
                            // Reached only if verification completes without throwing, so any
                            // failure leaves the user on this step.
                            ShowViewModel<LinkAccountStep4ViewModel>();
                        }
                        catch (NotConnectedException ex)
                        {
                            ShowNotConnectedModalPopup();
                        }
                        catch (NotLoggedInException ex)
                        {
                            this.LoginSessionExpiredCommand.Execute();
                        }
                        catch (WebServiceException ex)
                        {
                            this.ShowWebServiceErrorModalPopup(ex);
                        }
                        catch (Exception ex)
                        {
                            // This general catch must stay after the specific ones, or it would
                            // swallow them first.
                            ShowGenericErrorModalPopup(ex,null);
                        }
                        finally
                        {
                            // Resets the busy flag after success and after every caught failure
                            // alike.
                            IsBusy = false;
                        }
                    }
                }));
            }
        }

        private IMvxCommand _resendOTPCommand;
        public IMvxCommand ResendOTPCommand
        {
            get
            {
                return _resendOTPCommand ?? (_resendOTPCommand = new MvxAsyncCommand(ResendOTPAsync));
            }
        }

        /// <summary>
        /// Requests a fresh code with the same stored details but no OTP, so it skips validation.
        /// Unlike submit it does not navigate, and it catches WebException with its own popup
        /// instead of WebServiceException.
        /// </summary>
        private async Task ResendOTPAsync()
        {
            try
            {
                IsBusy = true;
                await AccountManager.LinkAccountMobileOTPAsync(SettingsManager.GetUserName(),
                    _associationIdType,
                    _associationId,
                    MSISDN,
                     _friendlyName, nameof(LinkAccountStep3ViewModel));
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                this.LoginSessionExpiredCommand.Execute();
            }
            catch (WebException ex)
            {
                PrirodexNotReachableModalPopup();
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex,null);
            }
            finally
            {
                IsBusy = false;
            }
        }

        private IMvxCommand _closeCommand;
        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand =
                    new MvxCommand(() =>
                        {
                            this.Close(this);
                        }));
            }
        }

        protected override void ConfigureValidation()
        {
            // This is the rule Validate checks before submitting, and its message is the one the
            // OTP setter clears.
            this.Validator.AddRequiredRule(() => this.OTP, "OTP can't be empty");
        }

    }
}
