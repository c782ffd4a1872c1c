/*
 * Usage history contract: a read-only MaxUsageAmount, a settable Months collection of month view
 * models, and a settable ContentType.
 */
using System.Collections.ObjectModel;
using ZentaNo.Enumerations;
using ZentaNo.Models;

namespace ZentaNo.Interfaces
{
    public interface IUsageHistoryable
    {
        double MaxUsageAmount { get; }

        ObservableCollection<UsageHistoryMonthViewModel> Months { get; set; }

        UsageHistoryType ContentType { get; set; }
    }
}
