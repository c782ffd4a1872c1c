/*
 * Flat record of one free-resource allowance: offer and account identifiers as strings, plus
 * quota, utilized, remaining and rolled-over amounts as doubles. It has no behaviour and no change
 * notifications.
 */
namespace ZentaNo.Models
{
    public class FixedVoiceFreeResourcesModel
    {
        public string PerformanceIndicator { get; set; }

        public string OfferName { get; set; }
        public string UOM { get; set; }
        /// <summary>
        /// The numeric fields are independent; nothing here derives RemainingQuota from Quota and
        /// UtilizedQuota.
        /// </summary>
        public double Quota { get; set; }
        public double UtilizedQuota { get; set; }
        public double RemainingQuota { get; set; }
        public string OfferId { get; set; }
        public string BillingArrangement { get; set; }
        public string PayChannel { get; set; }
        public string ItemId { get; set; }
        public string Role { get; set; }
        public string OfferInstance { get; set; }
        public double RolledQuotaFromPreviousMonth { get; set; }
        public string AllowanceType { get; set; }
        public string SubscriberNumber { get; set; }
    }
}
