/*
 * Lists of selectable appointment dates and time slots, each entry a DropDownItem subtype.
 */
using System;
using System.Collections.Generic;

namespace ZentaNo.Models
{
    public class RescheduleAppointments
    {
        /// <summary>
        /// Starts both lists empty rather than null, so callers can add to them at once. The public
        /// setters can still replace the lists or set them to null.
        /// </summary>
        public RescheduleAppointments()
        {
            AppointmentDates = new List<AppointmentDate>();
            AppointmentTimes = new List<AppointmentTime>();
        }
        public class AppointmentDate : DropDownItem
        {
            public DateTime Date { get; set; }
        }

        public class AppointmentTime : DropDownItem
        {
            public string EndTime { get; set; }
            public string StartTime { get; set; }
            public string Band { get; set; }
            public DateTime date { get; set; }
        }

        public List<AppointmentDate> AppointmentDates { get; set; }
        public List<AppointmentTime> AppointmentTimes { get; set; }
    }
}
