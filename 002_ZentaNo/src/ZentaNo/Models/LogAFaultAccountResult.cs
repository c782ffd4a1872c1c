/*
 * Fault-logging items for an account plus a flag for errors while loading.
 */
using System.Collections.Generic;
using ZentaNo.ViewModels;

namespace ZentaNo.Models
{
    public class LogAFaultAccountResult
    {
        public List<LogAFaultItemViewModel> LogAFaultItems { get; set; }

        public bool HasErrors { get; set; }
    }
}
