/*
 * Bindable holder for one order's details. No member loads or derives data, so every value comes
 * from whoever assigns the properties. Each setter goes through SetProperty, which raises
 * PropertyChanged only when the new value differs from the stored one.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
	/// <summary>
	/// It derives from MvxViewModel directly, not from BaseViewModel, so it has no analytics title
	/// override.
	/// </summary>
	public class OrderDetailViewModel : MvxViewModel
    {
        #region Properties

        private string _orderReference;
        public string OrderReference
        {
            get { return _orderReference; }
            set
            {
                SetProperty(ref _orderReference, value);
            }
        }

        private TrackingItemStatus _orderStatus;
        public TrackingItemStatus OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                SetProperty(ref _orderStatus, value);
            }
        }

        private DateTime _orderDate;
        public DateTime OrderDate
        {
            get { return _orderDate; }
            set
            {
                SetProperty(ref _orderDate, value);
            }
        }

        /// <summary>
        /// SetProperty compares the array reference, so changing elements in place notifies no
        /// binding. Assign a new array to update views.
        /// </summary>
        private string[] _productNames;
        public string[] ProductNames
        {
            get { return _productNames; }
            set
            {
                SetProperty(ref _productNames, value);
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                SetProperty(ref _description, value);
            }
        }

        private string _serviceId;
        public string ServiceId
        {
            get
            {
                return _serviceId;
            }
            set
            {
                SetProperty(ref _serviceId, value);
            }
        }

        /// <summary>
        /// This is stored as an int, not a bool, so bindings and converters receive a number.
        /// </summary>
        private int _isPositive;
        public int IsPositive
        {
            get
            {
                return _isPositive;
            }
            set
            {
                SetProperty(ref _isPositive, value);
            }
        }

		/// <summary>
		/// It is kept apart from OrderStatus, and setting one never updates the other, so callers
		/// must set both.
		/// </summary>
		string _friendlyOrderStatus;
		public string FriendlyOrderStatus
		{
			get
			{
				return _friendlyOrderStatus;
			}
			set
			{
				SetProperty(ref _friendlyOrderStatus, value);
			}
		}

		string _friendlyOrderMessage;
		public string FriendlyOrderMessage
		{
			get
			{
				return _friendlyOrderMessage;
			}
			set
			{
				SetProperty(ref _friendlyOrderMessage, value);
			}
		}

        #endregion

        #region Constructor

        public OrderDetailViewModel()
        {
        }

        #endregion
    }
}
