/*
 * Holds month progress counts and expiry and renewal dates for an account, without validation.
 */
using System;
namespace ZentaNo.Models
{
    public class AccountDetailsModel
    {
        public int MonthsComplete { get; set; }

        public int MonthsTotal { get; set; }

        public DateTime ExpiryDate { get; set; }

        public DateTime RenewalDate { get; set; }
    }
}
