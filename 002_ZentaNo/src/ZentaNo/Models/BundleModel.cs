/*
 * Plain data holder for one bundle: its name, used, total and left amounts with unit strings, an
 * optional expiry, a percentage and display strings. Its properties raise no change notifications.
 */
using System;
using ZentaNo.Interfaces;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
	public class BundleModel: IIsUnlimited
    {
        public string BundleName { get; set; }
        public double UsedAmount { get; set; }
        public double TotalAmount { get; set; }
        public double LeftAmount { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string FriendlyExpiryDateString { get; set; }
        public string UnitOfMeasureForTotalAmount { get; set; }
        public string UnitOfMeasureForUsedAmount { get; set; }
        public string UnitOfMeasureForLeftAmount { get; set; }
        public int PercentAvailable { get; set; }
        /// <summary>
        /// Satisfies IIsUnlimited; BaseResourceModel.ContainsLimitedBundles reads this flag to
        /// decide whether any bundle is limited.
        /// </summary>
        public bool IsUnlimited { get; set; }

        public bool IsLitVideo { get; set; }
        public string UsageString { get; set; }
    }
}
