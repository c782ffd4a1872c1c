/*
 * Bindable summary of one tracked item group: title, positive and negative counts with their
 * descriptions, last activity date, image, detail entries and load state. Most properties raise
 * PropertyChanged through SetProperty only when their value changes. Documentnumber is a plain
 * auto-property and sends no notification.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using ZentaNo.ViewModels;

namespace ZentaNo.Navigation
{
    public class TrackItemNavigation : MvxNotifyPropertyChanged
    {
        private string _title;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _subTitle;

        public string SubTitle
        {
            get { return _subTitle; }
            set { SetProperty(ref _subTitle, value); }
        }

        /// <summary>
        /// Stored as given; it is not computed from PositiveCount and NegativeCount here.
        /// </summary>
        private int _totalCount;

        public int TotalCount
        {
            get { return _totalCount; }
            set { SetProperty(ref _totalCount, value); }
        }

        public string Documentnumber { get; set; }

        private int _negativeCount;

        public int NegativeCount
        {
            get { return _negativeCount; }
            set { SetProperty(ref _negativeCount, value); }
        }

        private string _negativeDescription;

        public string NegativeDescription
        {
            get { return _negativeDescription; }
            set { SetProperty(ref _negativeDescription, value); }
        }

        private int _positiveCount;

        public int PositiveCount
        {
            get { return _positiveCount; }
            set { SetProperty(ref _positiveCount, value); }
        }

        private string _positiveDescription;

        public string PositiveDescription
        {
            get { return _positiveDescription; }
            set { SetProperty(ref _positiveDescription, value); }
        }

        /// <summary>
        /// Non-nullable, so an unset date is DateTime.MinValue. HideDate is a separate flag and
        /// does not change this value.
        /// </summary>
        private DateTime _lastActivityDate;

        public DateTime LastActivityDate
        {
            get { return _lastActivityDate; }
            set { SetProperty(ref _lastActivityDate, value); }
        }

        private string _imageName;

        public string ImageName
        {
            get { return _imageName; }
            set { SetProperty(ref _imageName, value); }
        }

        /// <summary>
        /// Replacing the collection notifies through DetailItems; adding or removing entries raises
        /// only the collection's own CollectionChanged event.
        /// </summary>
        private ObservableCollection<TrackItemDetailNavigation> _detailItems;

        public ObservableCollection<TrackItemDetailNavigation> DetailItems
        {
            get { return _detailItems; }
            set { SetProperty(ref _detailItems, value); }
        }

        private bool _hideDate;

        public bool HideDate
        {
            get { return _hideDate; }
            set { SetProperty(ref _hideDate, value); }
        }

        /// <summary>
        /// False by default, so an instance counts as not retrieved until this is set to true.
        /// </summary>
        private bool _successfullyRetreived;

        public bool SuccessfullyRetreived
        {
            get { return _successfullyRetreived; }
            set { SetProperty(ref _successfullyRetreived, value); }
        }


        /// <summary>
        /// Error name kept as text beside SuccessfullyRetreived; nothing here sets one from the
        /// other.
        /// </summary>
        private string _errorMessageFriendlyName;

        public string ErrorMessageFriendlyName
        {
            get { return _errorMessageFriendlyName; }
            set { SetProperty(ref _errorMessageFriendlyName, value); }
        }
    }
}
