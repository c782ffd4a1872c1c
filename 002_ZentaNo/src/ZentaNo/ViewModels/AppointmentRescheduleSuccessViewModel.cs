/*
 * Confirmation screen shown once a reschedule succeeds. It holds the booked date and start time
 * for binding and offers a single command that returns to the track screen.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class AppointmentRescheduleSuccessViewModel : BaseViewModel
	{
		#region Properties

		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Appointment Rescheduled | Track";
            }
		}

		#endregion

		#region Fields & Constructor

		public AppointmentRescheduleSuccessViewModel()
		{
			Title = "Appointments";
		}

		#endregion

		#region Action

		/// <summary>
		/// The parameter names must match the anonymous object sent by
		/// AppointmentRescheduleViewModel (date, startTime), because MvvmCross matches navigation
		/// values to Init parameters by name.
		/// </summary>
		public void Init(DateTime date, string startTime)
		{
			ChosenDate = date;
			StartTime = startTime;
		}

		#endregion

		#region Bindable Properties

		private DateTime _chosenDate;

		public DateTime ChosenDate
		{
			get { return _chosenDate; }
			set { SetProperty(ref _chosenDate, value); }
		}

		private string _startTime;

		public string StartTime
		{
			get { return _startTime; }
			set { SetProperty(ref _startTime, value); }
		}

		#endregion

		#region Bindable Commands

		private IMvxCommand _exitProcessCommand;

		public IMvxCommand ExitProcessCommand
		{
			get
			{
				// The command is built on first access and then cached. It opens TrackViewModel
				// with enableBackButton set to true.
				return _exitProcessCommand ?? (_exitProcessCommand = new MvxCommand(() =>
				{
					ShowViewModel<TrackViewModel>(new { enableBackButton = true });
				}));
			}
		}
        #endregion
    }
}
