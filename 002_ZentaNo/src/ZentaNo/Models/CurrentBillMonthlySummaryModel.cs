/*
 * One month's bill summary. The nullable Value and PaymentDueDate let a month have no amount or no
 * due date, unlike the two boolean flags.
 */
using System;
using System.Collections.Generic;
using ZentaNo.Responses;

namespace ZentaNo.Models
{
    public class CurrentBillMonthlySummaryModel
    {
        public double? Value { get; set; }

        public DateTime ForDate { get; set; }

        public DateTime? PaymentDueDate { get; set; }

        public bool IsOutstanding { get; set; }

        public bool IsCurrentMonth { get; set; }

        public List<AccountSummary> AccountSummaries { get; set; }
    }
}
