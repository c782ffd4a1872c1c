/*
 * Bundles three usage histories, one each for UsageHistoryType.Data, SMS and Voice.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.Models
{
    public class UsageHistoryTypeViewModel: MvxViewModel
    {
        /// <summary>
        /// Each history is created tagged with its UsageHistoryType and with empty Months, so all
        /// three exist before any data is loaded.
        /// </summary>
        public UsageHistoryTypeViewModel()
        {
            Data = new UsageHistoryDetailViewModel(UsageHistoryType.Data);
            Sms = new UsageHistoryDetailViewModel(UsageHistoryType.SMS);
            Voice = new UsageHistoryDetailViewModel(UsageHistoryType.Voice);
        }
        public UsageHistoryDetailViewModel Data { get; set; }
        public UsageHistoryDetailViewModel Sms { get; set; }
        public UsageHistoryDetailViewModel Voice { get; set; }
    }
}
