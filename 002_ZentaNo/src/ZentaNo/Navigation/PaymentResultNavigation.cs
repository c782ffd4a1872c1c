/*
 * Payment outcome passed back after a payment attempt, made of a success flag plus the request
 * fields copied from the original PaymentNavigation.
 */
namespace ZentaNo.Navigation
{
    public class PaymentResultNavigation : PaymentNavigation
    {
        public PaymentResultNavigation(){}

        /// <summary>
        /// Copies fields one by one, so paymentNavigation must not be null. BundleType,
        /// Description, TelNumber and IsCreditCardPurchase are not copied and keep their defaults.
        /// </summary>
        public PaymentResultNavigation(bool isSuccess, PaymentNavigation paymentNavigation)
        {
            this.IsSuccess = isSuccess;
            this.RandAmountOutstanding = paymentNavigation.RandAmountOutstanding;
            this.PaymentAmount = paymentNavigation.PaymentAmount;
            this.AccountNumber = paymentNavigation.AccountNumber;
            this.Stack = paymentNavigation.Stack;
            this.Type = paymentNavigation.Type;
            this.Title = paymentNavigation.Title;
            this.PurchaseType = paymentNavigation.PurchaseType;
            this.Msisdn = paymentNavigation.Msisdn;
            this.SpCode = paymentNavigation.SpCode;
            this.Product = paymentNavigation.Product;
            this.TiUsername = paymentNavigation.TiUsername;
            this.BundleName = paymentNavigation.BundleName;
        }

        public bool IsSuccess { get; set; }
    }
}
