/*
 * Groups one financial account, its account and BA numbers, and its list of monthly invoice
 * summaries, without validation.
 */
using System.Collections.Generic;
using ZentaNo.Responses;

namespace ZentaNo.Models
{
    public class CurrentBillHistory
    {
        public FinancialAccount FinancialAccount { get; set; }

        public string AccountNumber { get; set; }

        public string BaNumber { get; set; }

        public List<CurrentBillMonthlySummaryModel> Invoices { get; set; }
    }
}
