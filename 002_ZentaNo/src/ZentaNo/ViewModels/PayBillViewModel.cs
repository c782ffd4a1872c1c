/*
 * Lets the user enter a bill payment amount and hands it on to the web payment screen. Init reads
 * a JSON payment navigation object, shows its outstanding amount and any preset payment amount,
 * and keeps the object in a field. ContinueCommand validates the entered amount, writes it back
 * into that same object as whole cents and navigates with it; CancelCommand closes the popup. Init
 * must run before ContinueCommand, which uses the stored object.
 */
using System;
using System.Globalization;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.Navigation;
using Newtonsoft.Json;

namespace ZentaNo.ViewModels
{
    public class PayBillViewModel : BaseValidationViewModel
    {
        PaymentNavigation _paymentNavigation;
        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Pay your Bill Online | My Bill";
            }
        }

        public PayBillViewModel()
        {
            Title = "Credit Card Payment";
        }

        public void Init(string paymentNav, string eftReference)
        {
            _paymentNavigation = JsonConvert.DeserializeObject<PaymentNavigation>(paymentNav);
            // A null or empty reference is replaced with an apology text, so the field still shows
            // something.
            EftReference = string.IsNullOrEmpty(eftReference) ? "Sorry. We could not get your EFT reference number. Please try again later." : eftReference;

            // Suppressing validation keeps the prefilled values from raising errors before the
            // user edits anything.
            using (Validator.SuppressValidation())
            {
                AmountOutstanding = _paymentNavigation.RandAmountOutstanding.ToString();

                // A zero amount leaves the field empty rather than showing "0".
                PaymentAmount = _paymentNavigation.PaymentAmount == 0 ? string.Empty : _paymentNavigation.PaymentAmount.ToString();
            }
        }

        string _paymentAmount;
        public string PaymentAmount
        {
            get { return _paymentAmount; }
            set
            {
                // Any earlier error on the field is cleared, but only when the value actually
                // changed.
                if (SetProperty(ref _paymentAmount, value))
                    SetError(() => PaymentAmount, false);
            }
        }

        string _amountoutstanding;
        public string AmountOutstanding
        {
            get { return _amountoutstanding; }
            set
            {
                SetProperty(ref _amountoutstanding, value);
            }
        }

        string _eftReference;
        public string EftReference
        {
            get { return _eftReference; }
            set
            {
                SetProperty(ref _eftReference, value);
            }
        }

        IMvxCommand _continueCommand;
        public IMvxCommand ContinueCommand
        {
            get
            {
                return _continueCommand ?? (_continueCommand = new MvxCommand(() =>
                {
                    if (Validate())
                    {
                        IsBusy = true;

                        _paymentNavigation.PaymentAmount = ConvertToCents(PaymentAmount);

                        ShowViewModel<PaymentWebViewViewModel>(_paymentNavigation);

                        IsBusy = false;
                    }
                }));
            }
        }

        double ConvertToCents(string value)
        {
            decimal result;
            if(decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out result))
            {
                // Truncates rather than rounds: "12.345" in a dot-decimal culture gives 1234.5,
                // then 1234; text that fails to parse gives 0.
                return (double)Math.Truncate(result * 100);
            }
            return 0;
        }

        IMvxCommand _cancelCommand;
        public IMvxCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new MvxCommand(()
                                                             => HideModalPopup()));
            }
        }

        protected override void ConfigureValidation()
        {
            // If NumberChecker.IsNumeric fails, Validate returns false and ContinueCommand does
            // nothing.
            Validator.AddRule(() => PaymentAmount,
                () => RuleResult.Assert(NumberChecker.IsNumeric(PaymentAmount), "PLEASE SPECIFY A PAYMENT AMOUNT"));
        }
    }
}
