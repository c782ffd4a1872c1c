/*
 * Usage history for one UsageHistoryType, held as a collection of month view models.
 * MaxUsageAmount is computed from the months on each read, and the Months setter raises its
 * notification.
 */
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Interfaces;
using System.Linq;

namespace ZentaNo.Models
{
   public class UsageHistoryDetailViewModel : MvxViewModel,
 IUsageHistoryable
    {
        UsageHistoryType _contentType;
        ObservableCollection<UsageHistoryMonthViewModel> _months;

        /// <summary>
        /// Both constructors start Months as an empty collection, so MaxUsageAmount works before
        /// any data arrives.
        /// </summary>
        public UsageHistoryDetailViewModel()
        {
            Months = new ObservableCollection<UsageHistoryMonthViewModel>();
        }

        public UsageHistoryDetailViewModel(UsageHistoryType contentType)
        {
            ContentType = contentType;
            Months = new ObservableCollection<UsageHistoryMonthViewModel>();
        }
        public UsageHistoryType ContentType
        {
            get { return _contentType; }
            set
            {
                SetProperty(ref _contentType, value, nameof(ContentType));
            }
        }

        public double MaxUsageAmount
        {
            get
            {
                // For an empty collection, DefaultIfEmpty supplies one fresh
                // UsageHistoryMonthViewModel, so Max returns that instance's UsageAmount instead
                // of throwing. Example: months with 120, 40 and 300 give 300.
                return Months == null
                    ? 0
                    : Months.DefaultIfEmpty(new UsageHistoryMonthViewModel()).Max(x => x.UsageAmount);
            }
        }
        public ObservableCollection<UsageHistoryMonthViewModel> Months
        {
            get
            {
                return _months;
            }
            set
            {
                // Raised only when SetProperty reports a new collection; edits inside the current
                // collection do not raise it.
                if (SetProperty(ref _months, value, nameof(Months)))
                {
                    RaisePropertyChanged(() => MaxUsageAmount);
                }
            }

        }
    }
}
