/*
 * Collects the one-time PIN that completes an airtime transfer and submits it through
 * IProductsManager. The bound OTP must pass the validator rule before any call is made. A true
 * result leads to the success screen, while a false result or web-service error code 1 leads to
 * the failure screen. Other exceptions lead to popups or the session-expired flow.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class TransferAirtimeOTPViewModel : MyProductsBaseViewModel
    {
        private string _otp;
        private IMvxAsyncCommand _sendOTPCommand;

        public override string GoogleAnalyticsTitle => "Transfer Airtime OTP | Manage";

		protected IProductsManager ProductsManager { get; }

        public TransferAirtimeOTPViewModel(IProductsManager productsManager)
        {
            Title = "Transfer Airtime";
            ProductsManager = productsManager;
        }

        public string OTP
        {
            get => _otp;
            set
            {
                // SetProperty returns true only when the value actually changed, so the OTP error
                // flag is cleared only on a real edit.
                if (SetProperty(ref _otp, value, nameof(OTP)))
                {
                    this.SetError(() => OTP, false);
                }
            }
        }

        public IMvxAsyncCommand SendOTPCommand => _sendOTPCommand ?? (_sendOTPCommand = new MvxAsyncCommand(SendOTPAsync));

        protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => OTP, "OTP can't be empty");
        }

        private async Task SendOTPAsync()
        {
            // Validate applies the required rule from ConfigureValidation, so an empty OTP returns
            // here without setting IsBusy or calling the manager.
            if (!Validate())
                return;

            try
            {
                IsBusy = true;
                // The view-model name goes in as the second argument alongside the OTP, and the
                // bool result picks the next screen.
                var response = await ProductsManager.CompleteTransferAirtimeAsync(OTP, nameof(TransferAirtimeOTPViewModel));

                if (response)
                    ShowViewModel<TransferAirtimeSuccessViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
                else
                    ShowViewModel<TransferAirtimeFailureViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException e) when (e.ErrorCode == 1)
            {
                ShowViewModel<TransferAirtimeFailureViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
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
                // Runs after success and after every caught failure, so the busy indicator is
                // released on every path.
                IsBusy = false;
            }
        }
	}
}
