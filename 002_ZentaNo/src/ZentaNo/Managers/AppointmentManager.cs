/*
 * Wraps a single appointment service call, ManageCustomerAppointmentAsync, in operations to list
 * open slots, schedule, query, cancel, and query many numbers at once. Each operation builds a
 * request with a factory on ManageCustomerAppointmentRequest and sends it along with the view
 * name. It passes the response to CheckServiceResponse from the base class, then maps the payload
 * into app models where a result is returned. The injected service is the only state kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Requests;
using ZentaNo.Responses;
using ZentaNo.Services;

namespace ZentaNo.Managers
{
    public class AppointmentManager : BaseManager,  IAppointmentManager
    {
        /// <summary>
        /// All operations go through this service's one method; only the request type differs.
        /// </summary>
        protected IAppointmentService AppointmentService { get; }

        public AppointmentManager(IAppointmentService appointmentService)
        {
            AppointmentService = appointmentService;
        }

        public async Task<RescheduleAppointments> GetAppointmentDatesAndTimesAsync(string phoneNumber,
            DateTime fromDate, DateTime toDate, string viewName)
        {
            var request = ManageCustomerAppointmentRequest.CreateListRequest(phoneNumber, fromDate, toDate);
            var manageCustomerAppointmentResponse =
                await AppointmentService.ManageCustomerAppointmentAsync(request, viewName).ConfigureAwait(false);
            // The response is checked before Map reads
            // Payload.CustomerAppointmentResponse.AvailableSlot directly.
            CheckServiceResponse(manageCustomerAppointmentResponse);
            return Map(manageCustomerAppointmentResponse);
        }

        public async Task<List<TrackItemDetailNavigation>> GetAppointmentsAsync(List<string> phoneNumbers,
            string viewName)
        {
            var tasks = new List<Task<TrackItemDetailNavigation>>();
            var appointments = new List<TrackItemDetailNavigation>();

            // Distinct makes each number be queried once. Every query is started before any is
            // awaited, so they run concurrently.
            foreach (var phoneNumber in phoneNumbers.Distinct())
            {
                tasks.Add(QueryAppointmentAsync(phoneNumber, viewName));
            }

            // If any query throws, this await rethrows and no list is returned.
            await Task.WhenAll(tasks);

            // The tasks have already completed, so Result does not block. Order follows the
            // distinct input order, and numbers whose query found nothing come back null and are
            // dropped.
            foreach (var task in tasks)
            {
                if (task.Result != null)
                    appointments.Add(task.Result);
            }
            return appointments;
        }

        public async Task ScheduleAppointmentAsync(string phoneNumber, DateTime date, string band, string viewName)
        {
            var request = ManageCustomerAppointmentRequest.CreateScheduleRequest(phoneNumber, date, band);
            var manageCustomerAppointmentResponse =
                await AppointmentService.ManageCustomerAppointmentAsync(request, viewName).ConfigureAwait(false);
            CheckServiceResponse(manageCustomerAppointmentResponse);
        }

        public async Task<TrackItemDetailNavigation> QueryAppointmentAsync(string phoneNumber, string viewName)
        {
            var request = ManageCustomerAppointmentRequest.CreateQueryRequest(phoneNumber);
            var manageCustomerAppointmentResponse =
                await AppointmentService.ManageCustomerAppointmentAsync(request, viewName).ConfigureAwait(false);
            CheckServiceResponse(manageCustomerAppointmentResponse);
            // Null at any level means no appointment was returned, so the caller gets null rather
            // than an exception.
            if (manageCustomerAppointmentResponse?.Payload?.CustomerAppointmentResponse?.QueryResponse != null)
                return Map(manageCustomerAppointmentResponse.Payload.CustomerAppointmentResponse.QueryResponse, phoneNumber);
            return null;
        }

        public async Task CancelAppointmentAsync(string phoneNumber, string viewName)
        {
            var request = ManageCustomerAppointmentRequest.CreateCancelRequest(phoneNumber);
            var manageCustomerAppointmentResponse =
                await AppointmentService.ManageCustomerAppointmentAsync(request, viewName).ConfigureAwait(false);
            CheckServiceResponse(manageCustomerAppointmentResponse);
        }

        RescheduleAppointments Map(
            ManageCustomerAppointmentResponse appointmentsResponse)
        {
            var Rescheduleappointments = new RescheduleAppointments();

            // The slot index i becomes the Id of a newly seen date and links its times to it.
            for (var i = 0; i < appointmentsResponse.Payload.CustomerAppointmentResponse.AvailableSlot.Count; i++)
            {
                var appointment = appointmentsResponse.Payload.CustomerAppointmentResponse.AvailableSlot[i];
                // Slots with Available of zero or less are skipped entirely, so a date appears
                // only if at least one of its slots is open.
                if (appointment.Available > 0)
                {
                    var appointmentDate = Rescheduleappointments.AppointmentDates.Find(d => d.Date.Equals(appointment.Date));
                    if (appointmentDate == null)
                    {
                        var newDate = new RescheduleAppointments.AppointmentDate
                        {
                            Id = i,
                            Date = appointment.Date,
                            Title = appointment.Date.ToString("dd MMMM yyyy")
                        };
                        Rescheduleappointments.AppointmentDates.Add(newDate);
                    }

                    // Times share their date's Id. If the date already existed, its Id is used; if
                    // it was just added, appointmentDate is still null and i equals the new date's
                    // Id. For example, with slots 0 Mon, 1 Mon, 2 Tue (Available 0) and 3 Tue, the
                    // dates get Ids 0 and 3 and the times get 0, 0 and 3.
                    var newTime = new RescheduleAppointments.AppointmentTime
                    {
                        Id = appointmentDate?.Id ?? i,
                        StartTime = appointment.StartTime,
                        EndTime = appointment.EndTime,
                        Band = appointment.Band,
                        date = appointment.Date,
                        Title = appointment.StartTime + " - " + appointment.EndTime
                    };
                    Rescheduleappointments.AppointmentTimes.Add(newTime);
                }
            }
            return Rescheduleappointments;
        }

        /// <summary>
        /// Status is always UNKNOWN; the service's raw schedule status goes to StatusText, and the
        /// queried phone number becomes ReferenceNo.
        /// </summary>
        TrackItemDetailNavigation Map(ManageCustomerAppointmentResponse.QueryResponseResult queryResponse, string phonenumber)
        {
            var trackItemDetailNavigation = new TrackItemDetailNavigation
            {
                ActivityDate = queryResponse.Date,
                ChangeAllowed = queryResponse.ChangeAllowed,
                StartTime = queryResponse.StartTime,
                EndTime = queryResponse.EndTime,
                Status = TrackingItemStatus.UNKNOWN,
                StatusText = queryResponse.ScheduleStatus,
                Header = $"Appointment: {queryResponse.Date.ToString("dd MMM yy")}",
                Title = "Appointments",
                TrackType = TrackingItemType.Appointments,
                Band = queryResponse.Band,
                ReferenceNo = phonenumber
            };

            return trackItemDetailNavigation;
        }
    }
}
