/*
 * Holds billing summary values as plain settable properties with no logic, so whatever code fills
 * an instance decides how the balances, totals and strings relate.
 */
namespace ZentaNo.ViewModels
{
	public class BillingDetailViewModel
	{
		public int NumberOfUnpaidBills { get; set; }

		public double PreviousInvoice { get; set; }
		public double PreviousPayment { get; set; }
		public double OpeningBalance { get; set; }
		public string CoinsDiscontinued { get; set; }
		public string VAT { get; set; }
		public double TotalDue { get; set; }

        /// <summary>
        /// Each fee category pairs a string with a double amount; nothing here checks that the four
        /// amounts add up to TotalDue.
        /// </summary>
        public string RecurringFeesCellNum { get; set; } 
        public double RecurringFeesAmount { get; set; }
        public string UsageFeesCellNum { get; set; } 
        public double UsageFeesAmount { get; set; }
        public string OneTimeFeesCellNum { get; set; } 
        public double OneTimeFeesAmount { get; set; }
        public string OtherFeesCellNum { get; set; } 
        public double OtherFeesAmount { get; set; }

	}
}
