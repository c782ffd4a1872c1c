// Stand-in for the Prirodex backend's technician appointments: the bands a technician can be booked
// in (with how many visits each band of a day takes) and each line's appointment, kept as requests change it.
using System;
using System.Collections.Generic;

namespace PrirodexServer
{
    public partial class ServerData
    {
        public List<AppointmentBand> AppointmentBands { get; set; } = new List<AppointmentBand>();
        public List<Appointment> Appointments { get; set; } = new List<Appointment>();
    }

    public class AppointmentBand
    {
        public string Band { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public int Capacity { get; set; }
    }

    // A line's technician visit; Status is Scheduled, Rescheduled or Cancelled.
    public class Appointment
    {
        public string ServiceNumber { get; set; }
        public DateTime Date { get; set; }
        public string Band { get; set; }
        public string Status { get; set; }
    }
}
