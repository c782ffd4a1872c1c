/*
 * Takes an airtime amount as text, validates it, and sends the purchase down one of two paths. The
 * three rules parse the text with the invariant culture and require at most two decimals and a
 * value from 50 to 2000. NextCommand goes to a bundle confirmation screen when
 * SettingsManager.GetONNET() is true. Otherwise it goes to the payment web view with the amount
 * converted to cents.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Managers;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    public class GetAirtimeViewModel : MyProductsBaseViewModel
    {
        #region Fields
        private IMvxCommand _nextCommand;
        string _paymentAmount;
        #endregion

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "Get Airtime | Top Up";
        #endregion

        #region Constructor
        public GetAirtimeViewModel()
        {
            Title = "Get Airtime";
        }
        #endregion

        #region Bindable Properties
        public string PaymentAmount
        {
            get { return _paymentAmount; }
            set
            {
                if (SetProperty(ref _paymentAmount, value))
                {
                    // Clears any error shown for PaymentAmount on every edit, so an old message
                    // doesn't linger while typing. The rules run again when Next is pressed.
                    this.SetError(() => PaymentAmount, false);
                }
            }
        }

        public IMvxCommand NextCommand
        {
            get
            {
                return _nextCommand ?? (_nextCommand = new MvxCommand(() =>
                {
                    if (Validate())
                    {                        
                        if (SettingsManager.GetONNET())
                        {
                            // Handle ONNET flow
                            ShowViewModel<ConfirmBundleViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(PlanNumber, "", "Airtime", "Airtime", true));              
                        }
                        else
                        {
                            // Only this branch sends the entered amount. The other branch passes
                            // an empty string and fixed "Airtime" values instead.
                            ShowViewModel<PaymentWebViewViewModel>(PaymentNavigation.CreateAirtimePurchaseRequest(PlanNumber, ConvertToCents(PaymentAmount)));
                        }
                    }
                }));
            }
        }
        #endregion

        /// <summary>
        /// The invariant culture makes "." the decimal separator, so "123.45" gives 12345.
        /// Unparsable text gives 0, but NextCommand validates first, and AmountLargeEnough rejects
        /// such text before this runs.
        /// </summary>
        private double ConvertToCents(string value)
        {

            decimal number;
            var success = decimal.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number);
            if (success)
            {
                // Multiplying in decimal before the cast keeps the cents exact. For example, 0.29
                // becomes 29 and only then becomes a double.
                return (double)(number * 100);
            }
            return 0;
        }

        #region Validation

        protected override void ConfigureValidation()
        {
            Validator.AddRule(() => PaymentAmount,
                () => RuleResult.Assert(ValidDecimalCount(), "Amount can only have up to 2 decimal places"));

            Validator.AddRule(() => PaymentAmount,
                () => RuleResult.Assert(AmountLargeEnough(), "Payment amount must be at least R50"));

            Validator.AddRule(() => PaymentAmount,
                () => RuleResult.Assert(AmountSmallEnough(), "Payment amount may not exceed R2000"));
        }

        /// <summary>
        /// Splits on the invariant "." separator: "50.125" gives ["50", "125"] and fails because
        /// the second part has three digits. "50", "50.5" and empty text pass, leaving empty text
        /// to the amount rules.
        /// </summary>
        private bool ValidDecimalCount()
        {
            var decimalChar = CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator.ToCharArray();

            var decimalSplitStr = new string[0];
            if (!string.IsNullOrEmpty(PaymentAmount))
            {
                decimalSplitStr = PaymentAmount.Split(decimalChar);
            }

            if (decimalSplitStr.Length > 1 && decimalSplitStr[1].Length > 2)
                return false;

            return true;
        }

        private bool AmountLargeEnough()
        {
            decimal amount;
            if (!Decimal.TryParse(PaymentAmount, NumberStyles.Any, CultureInfo.InvariantCulture, out amount))
                return false;

            // Uses the floor value, so 49.99 floors to 49 and fails, while 50.7 floors to 50 and
            // passes.
            return Math.Floor(amount) >= 50;
        }

        private bool AmountSmallEnough()
        {
            decimal amount;
            if (!Decimal.TryParse(PaymentAmount, NumberStyles.Any, CultureInfo.InvariantCulture, out amount))
                return false;

            // Uses the ceiling value, so 2000.01 rounds up to 2001 and fails, while 1999.5 rounds
            // up to 2000 and passes.
            return Math.Ceiling(amount) <= 2000;
        }

        #endregion
    }
}
