/*
 * Appointment operations, all async and each tagged with a viewName. They fetch available dates
 * and times within a date range, schedule or cancel by phone number, and list appointments across
 * several numbers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZentaNo.Navigation;
using ZentaNo.Models;

namespace ZentaNo.Managers
{
    public interface IAppointmentManager
    {
        Task<RescheduleAppointments> GetAppointmentDatesAndTimesAsync(string phoneNumber, DateTime fromDate, DateTime toDate, string viewName);
        Task ScheduleAppointmentAsync(string phoneNumber, DateTime date, string band, string viewName);
        Task CancelAppointmentAsync(string phoneNumber, string viewName);
        Task<List<TrackItemDetailNavigation>> GetAppointmentsAsync(List<string> phoneNumbers, string viewName);
    }
}
