/*
 * Shows the outcome of a payment. Init deserializes the payment result passed as JSON and stores
 * it. It then picks one of three setup methods by purchase type, which fill the title, status,
 * subtitle and description for success or failure. The stored success flag and purchase type also
 * decide the analytics title. The purchase type sets CloseType as well, telling the view how far
 * to pop back.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Navigation;
using Newtonsoft.Json;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class PayBillFinalViewModel : BaseViewModel
    {
        string _friendlyErrorMessage;
        bool _isSuccess;
        PurchaseType _paymentType;

        /// <summary>
        /// Failure is checked first, so any failed payment reports the unsuccessful title whatever
        /// its type. A successful airtime purchase falls through to the bill payment title, because
        /// only bundles have their own success title.
        /// </summary>
        public override string GoogleAnalyticsTitle
        {
            get
            {
                if (!_isSuccess)
                    return "Payment Unsuccessful";

                if (_paymentType == PurchaseType.PurchaseBundle)
                    return "Bundle Purchase Successful";

                return "Pay your Bill Online | My Bill";
            }
        }

        public PayBillFinalViewModel()
        {
            Title = string.Empty;
        }

        public double AmountOutstanding { get; set; }

        public double PaymentAmount { get; set; }

        public PaymentResultNavigation PaymentDetail { get; set; }

        public CloseType CloseType { get; set; }

        /// <summary>
        /// The fields and PaymentDetail are set before the setup call. The setup methods read
        /// _friendlyErrorMessage, and PurchaseBundleSetup also reads PaymentDetail.BundleName.
        /// </summary>
        public void Init(string prn, string friendlyErrorMessage)
        {
            var paymentResult = JsonConvert.DeserializeObject<PaymentResultNavigation>(prn);

            _friendlyErrorMessage = friendlyErrorMessage;
            _isSuccess = paymentResult.IsSuccess;
            _paymentType = paymentResult.PurchaseType;
            AmountOutstanding = paymentResult.RandAmountOutstanding;
            PaymentAmount = paymentResult.PaymentAmount;
            PaymentDetail = paymentResult;

            // GetAirtime and PurchaseBundle have their own setup methods; every other purchase
            // type, PayBill included, goes through PayBillSetup.
            if (paymentResult.PurchaseType == PurchaseType.GetAirtime)
                PurchaseAirtimeSetup(paymentResult.IsSuccess);
            else if (paymentResult.PurchaseType == PurchaseType.PurchaseBundle)
                PurchaseBundleSetup(paymentResult.IsSuccess);
            else
                PayBillSetup(paymentResult.IsSuccess);
            
            // Only PayBill pops two screens; airtime, bundle and any other type return to the
            // command centre. For example, a failed airtime purchase ends with Title "Failed" and
            // CloseType PopToCommandCentre.
            if (paymentResult.PurchaseType == PurchaseType.PayBill)
                CloseType = CloseType.Pop2;
            else
                CloseType = CloseType.PopToCommandCentre;
        }

        bool _paymentResult;
        public bool PaymentResult
        {
            get { return _paymentResult; }
            set { SetProperty(ref _paymentResult, value); }
        }

        string _paymentStatus;
        public string PaymentStatus
        {
            get { return _paymentStatus; }
            set { SetProperty(ref _paymentStatus, value); }
        }

        string _subTitle;
        public string SubTitle
        {
            get { return _subTitle; }
            set { SetProperty(ref _subTitle, value); }
        }

        string _description;
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        IMvxCommand _cancelCommand;
        public IMvxCommand CancelCommand
        {
            get
            {
                // Closes this view model directly and does not read CloseType.
                return _cancelCommand ?? (_cancelCommand = new MvxCommand(()
                                                             => Close(this)));
            }
        }

        IMvxCommand _showCommandCentreCommand;
        public IMvxCommand ShowCommandCentreCommand
        {
            get
            {
                return _showCommandCentreCommand ?? (_showCommandCentreCommand = new MvxCommand(()
                                                                                                => ShowViewModel<CommandCentreViewModel>()));
            }
        }

        /// <summary>
        /// On failure the subtitle shows the friendly message passed to Init. When that message is
        /// null or empty, it shows a generic retry prompt instead.
        /// </summary>
        private void PurchaseBundleSetup(bool isSuccess)
        {
            if (isSuccess)
            {
                Title = "Success";
                PaymentResult = isSuccess;
                PaymentStatus = "Success!";
                SubTitle = string.Empty;
                Description = "You have successfully purchased a " + PaymentDetail.BundleName + " bundle!";
            }
            else
            {
                Title = "Failed";
                PaymentResult = isSuccess;
                PaymentStatus = "Your payment did not go through.";
                SubTitle = string.IsNullOrEmpty(_friendlyErrorMessage) ? "Please try again." : _friendlyErrorMessage;
                Description = string.Empty;
            }
        }
        /// <summary>
        /// Mirrors PurchaseBundleSetup, except that the success description names airtime rather
        /// than a bundle.
        /// </summary>
        private void PurchaseAirtimeSetup(bool isSuccess)
        {
            if (isSuccess)
            {
                Title = "Success";
                PaymentResult = isSuccess;
                PaymentStatus = "Success!";
                SubTitle = string.Empty;
                Description = "You have successfully purchased Airtime.";
            }
            else
            {
                Title = "Failed";
                PaymentResult = isSuccess;
                PaymentStatus = "Your payment did not go through.";
                SubTitle = string.IsNullOrEmpty(_friendlyErrorMessage) ? "Please try again." : _friendlyErrorMessage;
                Description = string.Empty;
            }
        }
        /// <summary>
        /// Unlike the other two setups, the failure branch leaves Title untouched, so it stays the
        /// empty string set in the constructor. The fallback subtitle here is "Payment
        /// unsuccessful" rather than a retry prompt.
        /// </summary>
        private void PayBillSetup(bool isSuccess)
        {
            if (isSuccess)
            {
                PaymentResult = isSuccess;
                PaymentStatus = "Your payment is being processed.";
                SubTitle = string.Empty;
                Description = "*Please note that it will take up to 3 days to reflect.";
                Title = "Payment successful";
            }
            else
            {
                PaymentResult = isSuccess;
                PaymentStatus = "Your payment did not go through.";
                SubTitle = string.IsNullOrEmpty(_friendlyErrorMessage) ? "Payment unsuccessful" : _friendlyErrorMessage;
                Description =  string.Empty;
            }
        }
    }
}
