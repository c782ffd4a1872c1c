/*
 * Drives the second step of emailing an invoice: on start it asks the billing manager to send a
 * one-time passcode for the chosen document and address, then waits for the user to type it in.
 * Init must set the document id, address and invoice date before Start, because the OTP request
 * reads DocumentId and EmailAddress. SubmitCommand checks that an OTP was entered, sends it
 * through SendPDFAsync, and moves to the final screen only when the manager reports success.
 * ResendOTPCommand repeats the OTP request and CloseCommand closes the screen. Each remote call
 * turns connection, login, web-service and other errors into the base class popups or the
 * session-expired command, and clears IsBusy when it ends.
 */
using System;
using MvvmCross.Platform;
using MvvmCross.Core.Navigation;
using System.Threading.Tasks;
using MvvmValidation;
using MvvmCross.Core.ViewModels;
using static System.Linq.Expressions.Expression;
using ZentaNo.Exceptions;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class EmailBillOTPViewModel : BaseValidationViewModel
    {
        private string _documentId;
        private string _emailAddress;
        private string _otp;

        private IMvxCommand _resendOTPCommand;
        private IMvxAsyncCommand _submitCommand;
        private IMvxCommand _closeCommand;

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Email My Invoice (OTP) | Current Bill";
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; it is only carried forward to the final
        /// screen after a successful submit.
        /// </summary>
        public DateTime InvoiceDate { get; set; }

        protected IBillingManager BillingManager { get; }

        public string DocumentId
        {
            get
            {
                return _documentId;
            }

            set
            {
                SetProperty(ref _documentId, value);
            }
        }

        public string EmailAddress
        {
            get
            {
                return _emailAddress;
            }

            set
            {
                SetProperty(ref _emailAddress, value);
            }
        }

        public string OTP
        {
            get
            {
                return _otp;
            }

            set
            {
                SetProperty(ref _otp, value);
            }
        }

        public EmailBillOTPViewModel(IBillingManager billingManager)
        {
            Title = "Email My Invoice";
            BillingManager = billingManager;
        }

        /// <summary>
        /// MvvmCross fills these parameters from the navigation object built in EmailBillViewModel,
        /// whose docId, email and invoiceDate members match these names.
        /// </summary>
        public void Init(string docId, string email, DateTime invoiceDate)
        {
            DocumentId = docId;
            EmailAddress = email;
            InvoiceDate = invoiceDate;
        }

        public override void Start()
        {
            base.Start();

            // The task is not awaited, so Start returns before the request completes; SendOTPAsync
            // catches its own errors and resets IsBusy itself.
            SendOTPAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Requests a passcode for the current address and document, with the class name as the
        /// caller tag. It returns no result, so callers cannot tell success from failure; each
        /// exception type leads to a different popup or the session-expired command.
        /// </summary>
        private async Task SendOTPAsync()
        {
            try
            {
                IsBusy = true;

                await BillingManager.SendInvoiceOTPAsync(EmailAddress, DocumentId, nameof(EmailBillOTPViewModel));
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// success starts false and is overwritten only when the manager call returns, so any
        /// caught exception yields false and SubmitCommand stays on this screen.
        /// </summary>
        private async Task<bool> SendPDFAsync()
        {
            bool success = false;

            try
            {
                IsBusy = true;

                var otp = OTP;

                // Only the entered OTP and the caller tag are sent; the document id and address
                // are not passed in this call.
                success = await BillingManager.SendInvoicePDFAsync(otp, nameof(EmailBillOTPViewModel));
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
            finally
            {
                IsBusy = false;
            }

            return success;
        }

        protected override void ConfigureValidation()
        {
            // The only rule is that OTP is present; nothing here checks its length or characters.
            Validator.AddRequiredRule(() => OTP, "OTP can't be empty");
        }

        public IMvxCommand ResendOTPCommand
        {
            get
            {
                // Created on first access and then cached. The async lambda runs inside a plain
                // MvxCommand, so Execute returns before the request finishes. SendOTPAsync already
                // handles these exception types and resets IsBusy, so these handlers see only what
                // escapes it, and this finally sets IsBusy false a second time.
                return _resendOTPCommand ?? (_resendOTPCommand = new MvxCommand(async () =>
                {
                    try
                    {
                        IsBusy = true;

                        await SendOTPAsync();
                    }
                    catch (NotConnectedException)
                    {
                        ShowNotConnectedModalPopup();
                    }
                    catch (NotLoggedInException)
                    {
                        LoginSessionExpiredCommand.Execute();
                    }
                    catch (WebServiceException ex)
                    {
                        ShowWebServiceErrorModalPopup(ex);
                    }
                    catch (Exception ex)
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

        public IMvxAsyncCommand SubmitCommand
        {
            get
            {
                return _submitCommand ?? (_submitCommand = new MvxAsyncCommand(async () =>
                {
                    // Validate applies the OTP required rule, so an empty passcode stops here
                    // without any network call.
                    if (Validate())
                    {
                        if (await SendPDFAsync())
                        {
                            // Only the invoice date goes forward, in an anonymous object whose
                            // member name must match the next screen's parameter.
                            ShowViewModel<EmailBillFinalViewModel>(new { invoiceDate = InvoiceDate });
                        }
                    }
                }));
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new MvxCommand(() => Close(this)));
            }
        }
    }
}
