/*
 * Lets the user pick a new date and time band for an existing appointment and submit it. Init
 * stores the phone number and current booking, then starts loading a month of free dates and times
 * without waiting for the load. The full list of times is kept privately. Each date selection
 * filters that list into FreeAppointmentTimes, and its setter then selects the first time
 * automatically. ChangeCommand checks the selection against the rules in ConfigureValidation,
 * books it through the appointment manager and opens the success screen with the chosen date and
 * start time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Exceptions;
using ZentaNo.Interfaces;
using ZentaNo.Models;
using static ZentaNo.Models.RescheduleAppointments;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
	public class AppointmentRescheduleViewModel : BaseValidationViewModel
	{
		#region Properties

		ObservableCollection<AppointmentDate> _freeAppointmentDates;

		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Reschedule Appointment | Track";
			}
		}

		ObservableCollection<AppointmentTime> _freeAppointmentTimes = new ObservableCollection<AppointmentTime>();

		/// <summary>
		/// Holds every free time from the last load, across all dates. A time belongs to a date
		/// when both share the same Id.
		/// </summary>
		List<AppointmentTime> _completeFreeAppointmentTimes;
		protected IAppointmentManager AppointmentManager { get; }

		#endregion

		#region Constructor

		public AppointmentRescheduleViewModel(IAppointmentManager appointmentManager)
		{
			Title = "Appointments";
			AppointmentManager = appointmentManager;
		}

		#endregion

		#region Action

		public void Init(string phoneNumber, DateTime date, string startTime)
		{
			PhoneNumber = phoneNumber;
			Date = date;
			StartTime = startTime;

			// The load task is not awaited, so Init returns at once. IsBusy and the date list
			// change only when the request completes.
			GetAvailableAppointmentAsync().ConfigureAwait(false);
		}

		#endregion

		#region Bindable Properties

		public ObservableCollection<AppointmentDate> FreeAppointmentDates
		{
			get { return _freeAppointmentDates; }
			set { SetProperty(ref _freeAppointmentDates, value); }
		}

		public ObservableCollection<AppointmentTime> FreeAppointmentTimes
		{
			get { return _freeAppointmentTimes; }
			set
			{
				// This runs only when a different collection is assigned. The first time becomes
				// selected, or null when the collection is empty.
				if (SetProperty(ref _freeAppointmentTimes, value))
				{
					SelectedTime = FreeAppointmentTimes.FirstOrDefault();
				}
			}
		}

		public string PhoneNumber { get; set; }

		private string _startTime;
		public string StartTime
		{
			get { return _startTime; }
			set { SetProperty(ref _startTime, value); }
		}

		private DateTime _date;
		public DateTime Date
		{
			get { return _date; }
			set { SetProperty(ref _date, value); }
		}

		AppointmentTime _selectedTime;

		public AppointmentTime SelectedTime
		{
			get { return _selectedTime; }
			set
			{
				if (SetProperty(ref _selectedTime, value))
				{
					this.SetError(() => SelectedTime, true);
				}
			}
		}

		AppointmentDate _selectedDate;

		public AppointmentDate SelectedDate
		{
			get { return _selectedDate; }
			set
			{
				if (SetProperty(ref _selectedDate, value))
				{
					// A new collection is built on every call, so the FreeAppointmentTimes setter
					// always sees a change and resets SelectedTime. Example: times with Ids 1, 1
					// and 2 and a date with Id 2 leave one time, and that time becomes selected.
					FreeAppointmentTimes = new ObservableCollection<AppointmentTime>(
						_completeFreeAppointmentTimes.Where(a => a.Id == SelectedDate?.Id));

					this.SetError(() => SelectedDate, true);
				}
			}
		}

		#endregion

		#region Bindable Commands

		private IMvxAsyncCommand _changeCommand;

		public IMvxAsyncCommand ChangeCommand
		{
			get { return _changeCommand ?? ( _changeCommand = new MvxAsyncCommand(ScheduleAppointmentAsync) ); }
		}

		#endregion

		#region Web Service Handling
		private async Task ScheduleAppointmentAsync()
		{
			if (Validate())
			{
				IsBusy = true;

				// The specific exception types are caught before the general Exception so each
				// gets its own response. The finally block clears IsBusy on every path, including
				// success.
				try
				{
					// The booking uses the time's Band, not its StartTime. StartTime is only
					// passed on to the success screen.
					await AppointmentManager.ScheduleAppointmentAsync(PhoneNumber, SelectedDate.Date, SelectedTime.Band,
						nameof(AppointmentRescheduleViewModel));

					ShowViewModel<AppointmentRescheduleSuccessViewModel>(new { date = SelectedDate.Date, startTime = SelectedTime.StartTime });
				}
				catch (NotConnectedException ex)
				{
					ShowNotConnectedModalPopup();
				}
				catch (NotLoggedInException ex)
				{
					LoginSessionExpiredCommand.Execute();
				}
				catch (WebServiceException ex)
				{
					ShowWebServiceErrorModalPopup(ex);
				}
				catch (Exception ex)
				{
					ShowGenericErrorModalPopup(ex);
				}
				finally
				{
					IsBusy = false;
				}
			}
		}

		private async Task GetAvailableAppointmentAsync()
		{
			IsBusy = true;

			try
			{
				var appointmentDates =
					await AppointmentManager.GetAppointmentDatesAndTimesAsync(PhoneNumber, DateTime.Now, DateTime.Now.AddMonths(1), nameof(AppointmentRescheduleViewModel));

				_completeFreeAppointmentTimes = new List<AppointmentTime>(appointmentDates.AppointmentTimes);

				FreeAppointmentDates = new ObservableCollection<AppointmentDate>(appointmentDates.AppointmentDates);
			}
			catch (NotConnectedException ex)
			{
				ShowNotConnectedModalPopup();
			}
			catch (NotLoggedInException ex)
			{
				LoginSessionExpiredCommand.Execute();
			}
			catch (WebServiceException ex)
			{
				ShowWebServiceErrorModalPopup(ex);
			}
			catch (Exception ex)
			{
				ShowGenericErrorModalPopup(ex);
			}
			finally
			{
				IsBusy = false;
			}
		}

		#endregion

		#region Validation Methods

		protected override void ConfigureValidation()
		{
			Validator.AddRequiredRule(() => SelectedDate, "Don’t forget to set that date!");
			Validator.AddRequiredRule(() => SelectedTime, "And the new time?");
			// Besides the non-null rule, a selection whose Id equals DropDownItem.DEFAULT_VALUE_ID
			// fails with the same message, so that item counts as no choice.
			Validator.AddRule(() => SelectedDate, () => RuleResult.Assert(SelectedDate.Id != DropDownItem.DEFAULT_VALUE_ID, "Don’t forget to set that date!"));
			Validator.AddRule(() => SelectedTime, () => RuleResult.Assert(SelectedTime.Id != DropDownItem.DEFAULT_VALUE_ID, "And the new time?"));
		}

		#endregion
	}
}
