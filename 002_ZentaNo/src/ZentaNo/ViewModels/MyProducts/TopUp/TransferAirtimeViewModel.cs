/*
 * Collects a mobile number, a fixed airtime amount and acceptance of the terms, validates them,
 * and starts an airtime transfer for the current plan. The transfer command validates first, then
 * parses the chosen amount's Tag and picks a call by session state. For logged-in users, the
 * authenticated call leads to the OTP screen on a "success" message. Otherwise, when
 * SettingsManager.GetONNET() is true, the public call leads straight to the success screen if
 * TransferAirtime is set. Failures show as modal popups, and IsBusy is set around the call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class TransferAirtimeViewModel : MyProductsBaseViewModel
    {
        private string _mobileNumber;
        private List<DropDownItem> _transferAmounts;
        private DropDownItem _selectedTransferAmount;
        private bool _termsAndConditionsAccepted;
        private IMvxAsyncCommand _transferCommand;
        private IMvxCommand _showTermsAndConditionsCommand;

        public string TermsAndConditionsUrl => Constants.TermsAndConditionsUrl;

        public override string GoogleAnalyticsTitle => "Transfer Airtime | Manage";

        protected IProductsManager ProductsManager { get; }

        public TransferAirtimeViewModel(IProductsManager productsManager)
        {
            Title = "Transfer Airtime";
            ProductsManager = productsManager;
        }

        public string MobileNumber
        {
            get => _mobileNumber;
            set
            {
                // SetProperty returns true only when the value actually changes, so SetError is
                // called with false only for a new number, not for a reassignment of the same
                // text.
                if (SetProperty(ref _mobileNumber, value, nameof(MobileNumber)))
                {
                    this.SetError(() => MobileNumber, false);
                }
            }
        }

        public List<DropDownItem> TransferAmounts {
            // The list is built on first read and cached, so every later read returns the same
            // instances. Tag holds the plain integer that DoAirtimeTransferAsync parses, and Title
            // is only the display text.
            get => _transferAmounts ?? (_transferAmounts = new List<DropDownItem>
            {
                new DropDownItem { Title = "R 10", Tag = "10" },
                new DropDownItem { Title = "R 20", Tag = "20" },
                new DropDownItem { Title = "R 50", Tag = "50" }
            });
        }

        public DropDownItem SelectedTransferAmount
        {
            get => _selectedTransferAmount;
            set => SetProperty(ref _selectedTransferAmount, value, nameof(SelectedTransferAmount));
        }

        public bool TermsAndConditionsAccepted
        {
            get => _termsAndConditionsAccepted;
            set => SetProperty(ref _termsAndConditionsAccepted, value, nameof(TermsAndConditionsAccepted));
        }

        public IMvxAsyncCommand TransferCommand => _transferCommand ?? (_transferCommand = new MvxAsyncCommand(DoAirtimeTransferAsync));

        public IMvxCommand ShowTermsAndConditionsCommand => _showTermsAndConditionsCommand ?? (_showTermsAndConditionsCommand = new MvxCommand(ShowTermsAndConidtions));

        protected override void ConfigureValidation()
        {
            // Four rules are registered, and MobileNumber carries two of them: a required check
            // and a format check through MobileNumberValidator.
            Validator.AddRule(
                () => TermsAndConditionsAccepted,
                () => RuleResult.Assert(TermsAndConditionsAccepted, "You need to accept the Terms and Conditions")
            );

            Validator.AddRule(
                () => SelectedTransferAmount,
                () => RuleResult.Assert(SelectedTransferAmount != null && SelectedTransferAmount.Id != DropDownItem.DEFAULT_VALUE_ID, "You need to select a transfer amount")
            );

            Validator.AddRequiredRule(() => MobileNumber, "Mobile Number can't be empty");

            Validator.AddRule(
                () => MobileNumber,
                () => RuleResult.Assert(MobileNumberValidator.FormatIsValid(MobileNumber), "Mobile Number format incorrect")
            );
        }

        private async Task DoAirtimeTransferAsync()
        {
            // This runs before the try, so a failed validation returns without ever setting
            // IsBusy.
            if (!Validate())
                return;

            try
            {
                IsBusy = true;
                // The invariant culture keeps parsing independent of device locale, so choosing "R
                // 20" yields Tag "20" and amount 20.
                var amount = int.Parse(SelectedTransferAmount.Tag, System.Globalization.CultureInfo.InvariantCulture);

                if (Utilities.IsLoggedIn())
                {
                    var response = await ProductsManager.InitiateTransferAirtimeAsync(this.PlanNumber,this.PlanNumber, MobileNumber, amount, nameof(TransferAirtimeViewModel));
                    // The message is lower-cased, so "Success" or "SUCCESS" also count as success.
                    if (response?.Payload?.Message.ToLower() == "success")
                    {
                        ShowViewModel<TransferAirtimeOTPViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
                    }
                    else
                    {
                        InvokeOnMainThread(() => BaseViewModel.ShowModalPopup("An Error Occurred", response?.FriendlyCustomerMessage));
                    }
                }
                else if(SettingsManager.GetONNET())
                {
                    var response = await ProductsManager.InitiateTransferAirtimePublicAsync(this.PlanNumber, this.PlanNumber, MobileNumber, amount, nameof(TransferAirtimeViewModel));
                    // A null Payload shows nothing; only a returned payload with TransferAirtime
                    // false raises the error popup.
                    if (response?.Payload != null)
                    {
                        if (response.Payload.TransferAirtime)
                        { 
                            ShowViewModel<TransferAirtimeSuccessViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
                        }
                        else
                        {
                            InvokeOnMainThread(() => BaseViewModel.ShowModalPopup("An Error Occurred", response.FriendlyCustomerMessage));
                        }
                    }

                }
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                // An expired session during the logged-in call runs LoginSessionExpiredCommand
                // instead of showing an error.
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
                // Runs on success, error and every branch above, so the busy state never stays set
                // after the command completes.
                IsBusy = false;
            }
        }

        private void ShowTermsAndConidtions()
        {
            ShowViewModel<TermsAndConditionsViewModel>();
        }
    }
}
