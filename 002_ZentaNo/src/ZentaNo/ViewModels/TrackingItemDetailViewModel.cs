using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Navigation;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
	/// <summary>
	/// Represents a view model for a detailed tracking item screen.
	/// </summary>
	public class TrackingItemDetailViewModel : BaseViewModel
	{
		private TrackingItemDetailViewModel _trackingItemDetailViewModel;

		public override string GoogleAnalyticsTitle
		{
			get
			{
				// The analytics title is fixed per type. Other types fall back to the title
				// carried in the payload.
				if (TrackType == TrackingItemType.YourOrders)
				{
					return "Your Orders | Track";
				}
				else if (TrackType == TrackingItemType.ProblemTrackingHistory)
				{
					return "Problem Tracking & History | Track";
				}
				else if (TrackType == TrackingItemType.Appointments)
				{
					return "Appointments | Track";
				}
				return _title;

			}
		}
		string _title = "";
		/// <summary>
		/// Sets the itemslected to the selected item and sets the Title to the correct string
		/// </summary>
		/// <param name="trackingItemDetailViewModelString">Serialized TrackingItemDetailViewModel</param>
		public void Init(string trackingItemDetailViewModelString)
		{
			// Init expects a serialized TrackItemDetailNavigation. The lines after _title
			// dereference vm directly.
			var vm = JsonConvert.DeserializeObject<TrackItemDetailNavigation>(trackingItemDetailViewModelString);
			_title = vm?.Title;

			Header = vm.Header;
			ReferenceNo = vm.ReferenceNo;
			ActivityDate = vm.ActivityDate;
			TrackType = vm.TrackType;
			ChangeAllowed = vm.ChangeAllowed;
			StartTime = vm.StartTime;
			EndTime = vm.EndTime;
			PhoneNumber = vm.PhoneNumber;
			Status = vm.Status;
			StatusText = vm.StatusText;
			Band = vm.Band;
			Source = vm.Source;
			ContactId = vm.ContactId;

			// Fields are remapped per type. Orders take their description from Header and their
			// status text from Description. Problem tracking takes its description from Header.
			// Appointments keep Description. Any other type takes its Title from the payload.
			switch (TrackType)
			{
				case TrackingItemType.YourOrders:
					Title = "Your Orders";
					Description = vm.Header;
					StatusText = vm.Description;
					break;
				case TrackingItemType.ProblemTrackingHistory:
					Title = "Problem Tracking & History";
					Description = vm.Header;
					break;
				case TrackingItemType.Appointments:
					Title = "Appointments";
					Description = vm.Description;
					break;
				default:
					Title = vm.Title;
					break;
			}

			// Set this view model so that 'Query' button can be navigated to in the context of this full view model
			_trackingItemDetailViewModel = this;
		}

		#region Properties
		private string _phoneNumber;
		/// <summary>
		/// Gets or sets the phone number associated with the track item.
		/// It is used when a user is creating a case. They would not need to be asked for their contact number again.
		/// </summary>
		/// <value>The phone number.</value>
		public string PhoneNumber
		{
			get { return _phoneNumber; }
			set { SetProperty(ref _phoneNumber, value); }
		}

		private string _source;
		/// <summary>
		/// Gets or sets the source item identifier.
		/// </summary>
		/// <value>The source item identifier.</value>
		public string Source
		{
			get { return _source; }
			set { SetProperty(ref _source, value); }
		}

		private string _contactId;
		/// <summary>
		/// Gets or sets the contact identifier.
		/// </summary>
		/// <value>The contact identifier.</value>
		public string ContactId
		{
			get { return _contactId; }
			set { SetProperty(ref _contactId, value); }
		}

		private string _band;
		/// <summary>
		/// Gets or sets the band.
		/// </summary>
		/// <value>The band.</value>
		public string Band
		{
			get { return _band; }
			set { SetProperty(ref _band, value); }
		}

		 
		private string _header;
		/// <summary>
		/// Gets or sets the header.
		/// </summary>
		/// <value>The header.</value>
		public string Header
		{
			get { return _header; }
			set { SetProperty(ref _header, value); }
		}

		private string _referenceNo;
		/// <summary>
		/// Gets or sets the reference no.
		/// </summary>
		/// <value>The reference no.</value>
		public string ReferenceNo
		{
			get { return _referenceNo; }
			set { SetProperty(ref _referenceNo, value); }
		}

		private string _description;
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get { return _description; }
			set { SetProperty(ref _description, value); }
		}

		private DateTime _activityDate;
		/// <summary>
		/// Gets or sets the activity date.
		/// </summary>
		/// <value>The activity date.</value>
		public DateTime ActivityDate
		{
			get { return _activityDate; }
			set { SetProperty(ref _activityDate, value); }
		}

		private TrackingItemStatus _status;
		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		public TrackingItemStatus Status
		{
			get { return _status; }
			set { SetProperty(ref _status, value); }
		}

		private string _statusText;
		/// <summary>
		/// Gets or sets the status text.
		/// </summary>
		/// <value>The status text.</value>
		public string StatusText
		{
			get { return _statusText; }
			set { SetProperty(ref _statusText, value); }
		}

		private TrackingItemType _trackType;
		/// <summary>
		/// Gets or sets the type of the track.
		/// </summary>
		/// <value>The type of the track.</value>
		public TrackingItemType TrackType
		{
			get { return _trackType; }
			set { SetProperty(ref _trackType, value); }
		}

		private bool _isPositive;
		/// <summary>
		/// Gets or sets whether the <see cref="Status"/> is positive or not.
		/// </summary>
		/// <value>The is positive.</value>
		public bool IsPositive
		{
			get { return _isPositive; }
			set { SetProperty(ref _isPositive, value); }
		}

		private bool _changeAllowed = true;
		/// <summary>
		/// Gets or sets a value indicating whether this instance can query.
		/// </summary>
		/// <value><c>true</c> if this instance can query; otherwise, <c>false</c>.</value>
		public bool ChangeAllowed
		{
			// The getter derives the value from TrackType and Status. Appointments always allow
			// change. Other items allow it unless Status is positive, and a null Status counts as
			// not positive.
			get
			{
				if (TrackType == TrackingItemType.Appointments)
				{
					return true;
				}
				return !(Status?.IsPositive ?? false);
			}
			set { SetProperty(ref _changeAllowed, value); }
		}

		/// <summary>
		/// The 'Query' button should not display for historical items
		/// </summary>
		/// <value><c>true</c> if this instance can query; otherwise, <c>false</c>.</value>
		public bool CanQuery
		{
			get
			{
				// Orders and problem items can be queried only when they are unresolved and older
				// than three days. All other types can always be queried.
				if ((TrackType == TrackingItemType.ProblemTrackingHistory) || (TrackType == TrackingItemType.YourOrders))
				{
					return !(Status?.IsPositive ?? false) && _trackingItemDetailViewModel.HasBeen3Days;
				}
				return true;
			}
		}

        /// <summary>
        /// Determine if we should display a message so that we explaing why the user cant create a query since it
        /// has not bee 3 days after it was finalised
        /// </summary>
		public bool ShouldShouwHasBeen3Days
		{
			get
			{
				// True for an unresolved item whose activity is within the last three days,
				// whatever its TrackType.
				return !(Status?.IsPositive ?? false) && !_trackingItemDetailViewModel.HasBeen3Days;
			}
		}


		private string _startTime;
		/// <summary>
		/// Gets or sets the start time.
		/// </summary>
		/// <value>The start time.</value>
		public string StartTime
		{
			get { return _startTime; }
			set { SetProperty(ref _startTime, value); }
		}

		/// <summary>
		/// Gets an image name, based on the track type
		/// </summary>
		/// <value>The name of the image.</value>
		public string ImageName
		{
			get
			{
				// Appointments and any other type get an empty image name.
				switch (TrackType)
				{
					case TrackingItemType.YourOrders:
						return "ico_track_your_orders.png";
					case TrackingItemType.ProblemTrackingHistory:
						return "ico_track_problem_tracking.png";
				}
				return string.Empty;
			}
		}

		private string _endTime;
		public string EndTime
		{
			get { return _endTime; }
			set { SetProperty(ref _endTime, value); }
		}

		/// <summary>
		/// The item must be strictly older than three days from local now. For example, activity at
		/// 10:00 becomes eligible just after 10:00 three days later.
		/// </summary>
		public bool HasBeen3Days => (ActivityDate < DateTime.Now.AddDays(-3));
		#endregion

		#region Commands
		private void CancelAppointmentAsync()
		{
			var dictionary = new Dictionary<string, string>();
			// The next screen reads the reference under the key "referenceNo".
			dictionary.Add("referenceNo", ReferenceNo);
			ShowViewModel<AppointmentCancelConfirmViewModel>(dictionary);
		}

		private void RescheduleAppointmentAsync()
		{
			ShowViewModel<AppointmentRescheduleViewModel>(new {
                phoneNumber = ReferenceNo,
                date = ActivityDate,
                startTime = StartTime
			});
		}

		IMvxCommand _queryCommand;
		/// <summary>
		/// Gets the show detail command and navigates to the detail
		/// </summary>
		/// <value>The show detail command.</value>
		public IMvxCommand QueryCommand
		{
			get
			{
				return _queryCommand ?? (_queryCommand = new MvxCommand(ShowDetail));
			}
		}

		private void ShowDetail()
		{
			// Send _trackingItemDetailViewModel which was set in the Init method to the next pages view model
			ShowViewModel<TrackingItemQueryViewModel>(_trackingItemDetailViewModel);
		}

		IMvxCommand _cancelAppointmentCommand;
		/// <summary>
		/// Gets the cancel command.
		/// </summary>
		/// <value>The cancel command.</value>
		public IMvxCommand CancelAppointmentCommand
		{
			get
			{
				return _cancelAppointmentCommand ?? (_cancelAppointmentCommand = new MvxCommand(CancelAppointmentAsync));
			}
		}

		IMvxCommand _rescheduleAppointmentCommand;
		/// <summary>
		/// Gets the reschedule command.
		/// </summary>
		/// <value>The reschedule command.</value>
		public IMvxCommand RescheduleAppointmentCommand
		{
			get
			{
				return _rescheduleAppointmentCommand ?? (_rescheduleAppointmentCommand = new MvxCommand(RescheduleAppointmentAsync));
			}
		}
		#endregion
	}
}
