/*
 * Two plain records. GetFreeResourceModel wraps info and service strings around one
 * SubscriberFreeResourceModel. That model holds a single resource's bill-cycle bounds, expiry,
 * measure and type, its used and remaining amounts with their text forms, and the IsUnlimited and
 * IsLITVideo flags.
 */
using System;

using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

    
namespace ZentaNo.Models
{
    public class GetFreeResourceModel
    {
        public string Info { get; set; }
        public string Service { get; set; }
        public SubscriberFreeResourceModel SubscriberFreeResource { get; set; }
    }
    

    public class SubscriberFreeResourceModel
    {
        public string EndBillCycle { get; set; }
        /// <summary>
        /// Not nullable, so an absent expiry reads as DateTime.MinValue.
        /// </summary>
        public DateTime ExpiryDate { get; set; }
        public string Measure { get; set; }
        public string Service { get; set; }
        public string StartBillCycle { get; set; }
        public double TotalRemainingAmount { get; set; }
        public string TotalAmountAndMeasure { get; set; }
        public string  Type { get; set; }
        public string TypeName { get; set; }
        public double UsedAmount { get; set; }
        public string UsedAmountAndMeasure { get; set; }
        public bool IsUnlimited { get; set; }
        public bool IsLITVideo { get; set; }
        public string UsageString { get; set; }

    }
}
