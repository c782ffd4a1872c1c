// Stand-in for the Prirodex backend's appointment service (jaguar manageCustomerAppointment): for a
// line (dn), Query its appointment, List the free slots of the working days between two dates (a band's capacity less
// the visits booked in it), Schedule the appointment in a free slot, or Cancel it. Every reply is worked out from
// the appointments kept, which Schedule and Cancel change.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;

namespace PrirodexServer
{
    public static class AppointmentEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            Api.Public(app, state, "/jaguar/public/api/manageCustomerAppointment", (values, context) =>
            {
                var dn = values["dn"]?.Trim();
                if (state.FaultLine(dn) == null)
                    return Reply.Refused("appointment-001", "Number unknown", "We could not find the number " + dn + " on our network.");
                var appointment = state.Data.Appointments.LastOrDefault(a => a.ServiceNumber == dn);
                var active = appointment != null && appointment.Status != "Cancelled" ? appointment : null;

                switch (values["action"])
                {
                    case "Query":
                        var band = appointment == null ? null : Band(state, appointment.Band);
                        return Reply.Ok(new
                        {
                            customerAppointmentResponse = new
                            {
                                availableSlot = (object)null,
                                queryResponse = appointment == null ? null : new
                                {
                                    changeAllowed = active != null && active.Date > DateTime.Today,
                                    band = appointment.Band,
                                    date = appointment.Date,
                                    scheduleStatus = appointment.Status,
                                    message = (string)null,
                                    startTime = band?.StartTime,
                                    endTime = band?.EndTime
                                }
                            }
                        });

                    case "List":
                        var from = Date(values["fromdate"]) ?? DateTime.Today;
                        var to = Date(values["todate"]) ?? from.AddMonths(1);
                        var days = Enumerable.Range(1, Math.Max(0, (to.Date - from.Date).Days))
                            .Select(d => from.Date.AddDays(d))
                            .Where(d => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday);
                        return Reply.Ok(new
                        {
                            customerAppointmentResponse = new
                            {
                                availableSlot = days.SelectMany(day => state.Data.AppointmentBands.Select(b => new
                                {
                                    date = day,
                                    band = b.Band,
                                    total = b.Capacity,
                                    available = Free(state, day, b),
                                    message = Free(state, day, b) > 0 ? "Available" : "Fully booked",
                                    startTime = b.StartTime,
                                    endTime = b.EndTime
                                })).ToList(),
                                queryResponse = (object)null
                            }
                        });

                    case "Schedule":
                        var date = Date(values["date"])?.Date;
                        var slot = Band(state, values["band"]);
                        if (date == null || slot == null || date <= DateTime.Today)
                            return Reply.Refused("appointment-002", "Slot unknown", "Please choose one of the free dates and times.");
                        if (Free(state, date.Value, slot) <= 0)
                            return Reply.Refused("appointment-003", "Slot taken", "That time is fully booked. Please choose another.");
                        if (active != null)
                        {
                            active.Date = date.Value;
                            active.Band = slot.Band;
                            active.Status = "Rescheduled";
                        }
                        else
                        {
                            state.Data.Appointments.Add(new Appointment { ServiceNumber = dn, Date = date.Value, Band = slot.Band, Status = "Scheduled" });
                        }
                        return Reply.Ok(new { customerAppointmentResponse = new { availableSlot = (object)null, queryResponse = (object)null } });

                    case "Cancel":
                        if (active == null)
                            return Reply.Refused("appointment-004", "No appointment", "There is no appointment to cancel on " + dn + ".");
                        active.Status = "Cancelled";
                        return Reply.Ok(new { customerAppointmentResponse = new { availableSlot = (object)null, queryResponse = (object)null } });

                    default:
                        return Reply.BadRequest("Unknown appointment action.");
                }
            });
        }

        private static AppointmentBand Band(ServerState state, string band) =>
            state.Data.AppointmentBands.FirstOrDefault(b => b.Band == band);

        // The visits a band of a day can still take.
        private static int Free(ServerState state, DateTime day, AppointmentBand band) =>
            band.Capacity - state.Data.Appointments.Count(a => a.Status != "Cancelled" && a.Date.Date == day.Date && a.Band == band.Band);

        private static DateTime? Date(string text) =>
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;
    }
}
