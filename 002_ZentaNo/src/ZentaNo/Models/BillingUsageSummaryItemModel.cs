/*
 * Flat record for one usage line on a bill: billing month, identifiers, numbers, call duration,
 * megabytes, event type and charge. Duration is text while CallDuration is an integer, and nothing
 * here relates them.
 */
using System;

namespace ZentaNo.Models
{
	public class BillingUsageSummaryItemModel
	{
		public DateTime BillMonth { get; set; }

		public int ReportNumber { get; set; }

		public string BaNumber { get; set; }

		public string CustomerId { get; set; }

		public DateTime StartDate { get; set; }

		public string Product { get; set; }

		public string OriginatingMsisdn { get; set; }

		public string DestinationMsisdn { get; set; }

		public int CallDuration { get; set; }

		public int UsageMb { get; set; }

		public string EventType { get; set; }

		public string Duration { get; set; }

		public double ChargeAmount { get; set; }

		public int Total { get; set; }
	}
}
