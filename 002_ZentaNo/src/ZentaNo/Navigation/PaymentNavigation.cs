/*
 * Carries payment request data between screens, using one shape for bill payments, bundle and
 * airtime purchases, and ISP and FLLA top-ups. Each static factory method sets PurchaseType and
 * only the fields its flow uses, leaving the rest at defaults, so consumers should read fields
 * according to PurchaseType. Amounts are plain doubles. The two top-up factories multiply their
 * input by 100, while the airtime factory passes it through unchanged.
 */
using ZentaNo.Enumerations;

namespace ZentaNo.Navigation
{
    public class PaymentNavigation
    {
        public PaymentNavigation()
        {
        }

        public PurchaseType PurchaseType { get; set; }

        public double RandAmountOutstanding { get; set; }

        public string Title { get; set; }

        public double PaymentAmount { get; set; }


        // Used for pay your bill
        public string AccountNumber { get; set; }

        public string Stack { get; set; }

        public string Type { get; set; }


        // Used for bundle purchases
        public string Msisdn { get; set; }

        public string SpCode { get; set; }


        // Used for ISP Topups
        public string Product { get; set; }

        public string TiUsername { get; set; }

        public string BundleName { get; set; }

        public string BundleType { get; set; }

        public string Description { get; set; }

        public string TelNumber { get; set; }

        public bool IsCreditCardPurchase { get; set; }
        /// <summary>
        /// Bill payment with a fixed title and the outstanding amount copied as given.
        /// PaymentAmount stays 0 and the bundle and top-up fields stay null.
        /// </summary>
        public static PaymentNavigation CreatePayBillRequest(
            string accountNumber, string stack, string type,
            double randAmountOutstanding, bool isCreditCardPurchase = false)
        {
            return new PaymentNavigation()
                {
                    PurchaseType = PurchaseType.PayBill,
                    AccountNumber = accountNumber,
                    Stack = stack,
                    Type = type,
                    RandAmountOutstanding = randAmountOutstanding,
                    Title = "Credit Card Payment",
                    IsCreditCardPurchase = isCreditCardPurchase
                };
        }

        /// <summary>
        /// Bundle purchase, where the title and description depend on the lower-cased bundle type.
        /// With the default "Bundle" the final else branch runs and Title becomes "Bundle". For
        /// example, "Data Bundle" lowers to "data bundle", so Title becomes "Data Bundles" and
        /// Description ends with "a".
        /// </summary>
        public static PaymentNavigation CreateBundlePurchaseRequest(
            string msisdn, string spCode, string bundleName, string bundleType = "Bundle",
            bool isCreditCardPurchase = false)
        {
            var paymentNavigation = new PaymentNavigation()
            {
                PurchaseType = PurchaseType.PurchaseBundle,
                Msisdn = msisdn,
                SpCode = spCode,
                BundleName = bundleName,
                BundleType = bundleType,
                IsCreditCardPurchase = isCreditCardPurchase
            };

            // Airtime keeps the plain title, and its description has no trailing "a".
            if (bundleType.ToLower() == "airtime")
            {
                paymentNavigation.Title = "Airtime";
                paymentNavigation.Description = "You are about to purchase";
            }
            else if (bundleType.ToLower() == "sms/mms bundle")
            {
                // Pluralised by appending "s" to the caller's original casing, so "SMS/MMS Bundle"
                // becomes "SMS/MMS Bundles".
                paymentNavigation.Title = bundleType + "s";
                paymentNavigation.Description = "You are about to purchase a";
            }
            else if (bundleType.ToLower() == "data bundle")
            {
                paymentNavigation.Title = bundleType + "s";
                paymentNavigation.Description = "You are about to purchase a";
            }
            else
            {
                paymentNavigation.Title = bundleType;
                paymentNavigation.Description = "You are about to purchase a";
                paymentNavigation.BundleType = bundleType ?? "";
            }
            return paymentNavigation;
        }

        /// <summary>
        /// ISP top-up: the amount is multiplied by 100 into PaymentAmount, so an input of 50 gives
        /// 5000. RandAmountOutstanding stays 0.
        /// </summary>
        public static PaymentNavigation CreateISPTopUpRequest(string tiUserName, string product, double centsAmountOutstanding)
        {
            return new PaymentNavigation()
            {
                PurchaseType = PurchaseType.ISPTopUp,
                Product = product,
                TiUsername = tiUserName,
                PaymentAmount = centsAmountOutstanding * 100,
                Title = "Topup online"
            };
        }

        /// <summary>
        /// Same shape as the ISP top-up but tagged FLLATopup. The FLLA user name is stored in
        /// TiUsername, and an input of 25 becomes 2500.
        /// </summary>
        public static PaymentNavigation CreateFLLATopupRequest(string FLLAUserName, string product, double centsAmountOutstanding)
        {
            return new PaymentNavigation()
            {
                PurchaseType = PurchaseType.FLLATopup,
                Product = product,
                TiUsername = FLLAUserName,
                PaymentAmount = centsAmountOutstanding * 100,
                Title = "Topup online"
            };
        }

        /// <summary>
        /// Airtime purchase: unlike the top-ups, the amount goes into PaymentAmount without
        /// scaling, so 50 stays 50.
        /// </summary>
        public static PaymentNavigation CreateAirtimePurchaseRequest(string telNumber, double centsAmountOutstanding)
        {
            return new PaymentNavigation()
            {
                PurchaseType = PurchaseType.GetAirtime,
                PaymentAmount = centsAmountOutstanding,
                TelNumber = telNumber,
                Title = "Purchase Airtime"
            };
        }
    }
}
