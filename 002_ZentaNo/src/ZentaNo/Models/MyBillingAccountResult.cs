/*
 * Bill items for an account plus a flag for errors while loading them.
 */
using System.Collections.Generic;
using ZentaNo.ViewModels;

namespace ZentaNo.Models
{
    public class MyBillingAccountResult
    {
        public List<MyBillItemViewModel> BillingItems { get; set; }

        public bool HasErrors { get; set; }
    }
}
