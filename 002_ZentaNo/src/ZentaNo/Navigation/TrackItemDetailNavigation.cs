/*
 * Bindable detail record for one tracked item, where each setter stores its value through
 * SetProperty. ChangeAllowed, ImageName and HasBeen3Days are worked out on read from TrackType,
 * Status and ActivityDate. They raise no change notification of their own, so bound views are not
 * told when those inputs change.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.Navigation
{
    public class TrackItemDetailNavigation : MvxNotifyPropertyChanged
    {
        private string _title;

        public string Title
        {
            get { return _title; }
            // SetProperty assigns the field and raises PropertyChanged only when the new value
            // differs from the current one.
            set { SetProperty(ref _title, value); }
        }

        private string _phoneNumber;

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { SetProperty(ref _phoneNumber, value); }
        }

        private string _source;

        public string Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value); }
        }

        private string _contactId;

        public string ContactId
        {
            get { return _contactId; }
            set { SetProperty(ref _contactId, value); }
        }

        private string _band;

        public string Band
        {
            get { return _band; }
            set { SetProperty(ref _band, value); }
        }


        private string _header;

        public string Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }

        private string _referenceNo;

        public string ReferenceNo
        {
            get { return _referenceNo; }
            set { SetProperty(ref _referenceNo, value); }
        }

        private string _description;

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        private DateTime _activityDate;

        public DateTime ActivityDate
        {
            get { return _activityDate; }
            set { SetProperty(ref _activityDate, value); }
        }

        private TrackingItemStatus _status;

        public TrackingItemStatus Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }

        private string _statusText;

        public string StatusText
        {
            get { return _statusText; }
            set { SetProperty(ref _statusText, value); }
        }

        private TrackingItemType _trackType;

        public TrackingItemType TrackType
        {
            get { return _trackType; }
            set { SetProperty(ref _trackType, value); }
        }

        /// <summary>
        /// This flag is separate from Status.IsPositive, which is the value ChangeAllowed consults.
        /// </summary>
        private bool _isPositive;

        public bool IsPositive
        {
            get { return _isPositive; }
            set { SetProperty(ref _isPositive, value); }
        }

        private bool _changeAllowed = true;

        public bool ChangeAllowed
        {
            get
            {
                // Appointments and YourOrders always allow changes. Other types allow them unless
                // Status reports IsPositive, and a null Status counts as not positive, so it
                // allows changes. For example, ProblemTrackingHistory with a positive Status
                // returns false.
                if (TrackType == TrackingItemType.Appointments || TrackType == TrackingItemType.YourOrders)
                    return true;
                return !(Status?.IsPositive ?? false);
            }
            set { SetProperty(ref _changeAllowed, value); }
        }

        private string _startTime;

        public string StartTime
        {
            get { return _startTime; }
            set { SetProperty(ref _startTime, value); }
        }

        public string ImageName
        {
            get
            {
                // Only ProblemTrackingHistory and YourOrders map to an icon file; any other type
                // gets an empty name.
                switch (TrackType)
                {
                    case TrackingItemType.ProblemTrackingHistory:
                        return "ico_track_problem_tracking.png";
                    case TrackingItemType.YourOrders:
                        return "ico_track_your_orders.png";
                    default:
                        return string.Empty;
                }
            }
        }

        private string _endTime;

        public string EndTime
        {
            get { return _endTime; }
            set { SetProperty(ref _endTime, value); }
        }

        public bool HasBeen3Days
        {
            // True when ActivityDate is more than three days before the current local time. With
            // now at noon on day 10, an activity at 11:59 on day 7 qualifies and one at 12:00 does
            // not. An unset ActivityDate (DateTime.MinValue) always yields true.
            get { return ActivityDate < DateTime.Now.AddDays(-3); }
        }
    }
}
