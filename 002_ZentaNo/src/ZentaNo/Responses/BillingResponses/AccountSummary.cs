/*
 * One billing period of a financial account: the invoice, the amounts carried in and paid, and
 * payment details, read from JSON by Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System;

namespace ZentaNo.Responses
{
    public class AccountSummary
    {
        /// <summary>
        /// Not nullable, so when billMonth is absent this stays at default(DateTime).
        /// </summary>
        [JsonProperty("billMonth")]
        public DateTime BillMonth { get; set; }

        [JsonProperty("invoiceNumber")]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Nullable, so an absent or null due date stays null.
        /// </summary>
        [JsonProperty("paymentDueDate")]
        public DateTime? PaymentDueDate { get; set; }

        [JsonProperty("openingBalanceAmt")]
        public double OpeningBalanceAmt { get; set; }

        [JsonProperty("prevOutstandingBalanceAmt")]
        public double PrevOutstandingBalanceAmt { get; set; }

        [JsonProperty("totalPaymentAmt")]
        public double TotalPaymentAmt { get; set; }

        [JsonProperty("totalOutstandingAmt")]
        public double TotalOutstandingAmt { get; set; }

        /// <summary>
        /// Kept as raw text, not parsed into a flag or amount.
        /// </summary>
        [JsonProperty("coinDiscontinued")]
        public string CoinDiscontinued { get; set; }

        /// <summary>
        /// Also kept as text, not as a number.
        /// </summary>
        [JsonProperty("vatPayment")]
        public string VatPayment { get; set; }

        /// <summary>
        /// Nullable like the due date, so a period with no payment can leave this null.
        /// </summary>
        [JsonProperty("paymentDate")]
        public DateTime? PaymentDate { get; set; }

        [JsonProperty("paymentType")]
        public string PaymentType { get; set; }
    }
}
