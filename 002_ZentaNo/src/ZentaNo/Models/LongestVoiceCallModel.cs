/*
 * Bindable record of one call: its duration, the to and from numbers, the date and an amount. Each
 * setter uses SetProperty, so bound views refresh only when a value actually changes.
 */
using System;

namespace ZentaNo.Models
{
   public class LongestVoiceCallModel: MvvmCross.Core.ViewModels.MvxViewModel
    {
        /// <summary>
        /// Duration is kept as a preformatted string rather than a TimeSpan, so it cannot be
        /// compared or summed numerically.
        /// </summary>
        string _duration;
        string _toPhoneNumber;
        string _fromPhoneNumber;
        /// <summary>
        /// DateTime is a value type, so an unset OnDate reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        DateTime _onDate;
        double _amount;

        public string Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                SetProperty(ref _duration, value, nameof(Duration));
            }
        }

        public string ToPhoneNumber
        {
            get
            {
                return _toPhoneNumber;
            }
            set
            {
                SetProperty(ref _toPhoneNumber, value, nameof(ToPhoneNumber));
            }
        }

        public string FromPhoneNumber
        {
            get
            {
                return _fromPhoneNumber;
            }
            set
            {
                SetProperty(ref _fromPhoneNumber, value, nameof(FromPhoneNumber));
            }
        }

        public DateTime OnDate
        {
            get
            {
                return _onDate;
            }
            set
            {
                SetProperty(ref _onDate, value, nameof(OnDate));
            }
        }

        public double Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                SetProperty(ref _amount, value, nameof(Amount));
            }
        }
    }
}
