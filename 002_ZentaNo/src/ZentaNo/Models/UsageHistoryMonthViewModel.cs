/*
 * A bindable usage total for one month, with its unit of measure. MonthNumber is computed from
 * MonthDate on each read, and the other properties raise change notification through SetProperty.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class UsageHistoryMonthViewModel : MvxViewModel
    {
        private DateTime _monthDate;


        public DateTime MonthDate
        {
            get { return _monthDate; }
            set { SetProperty(ref _monthDate, value); }
        }

        /// <summary>
        /// Returns 1 to 12 from MonthDate; it has no backing field and raises no notification of
        /// its own.
        /// </summary>
        public int MonthNumber
        {
            get { return MonthDate.Month; }
        }

        public double _usageAmount;

        public double UsageAmount
        {
            get { return _usageAmount; }
            set { SetProperty(ref _usageAmount, value); }
        }

        public string _unitOfMeasure;

        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set { SetProperty(ref _unitOfMeasure, value); }
        }
    }
}
