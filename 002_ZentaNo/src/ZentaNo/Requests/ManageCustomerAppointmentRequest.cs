/*
 * Describes one appointment operation for a phone number. The private constructor and private
 * setters mean instances come only from the four static factories. Each factory fixes Action and
 * fills just the fields that operation uses. Fields a factory leaves out keep their defaults: null
 * strings and DateTime.MinValue dates.
 */
using System;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;

namespace ZentaNo.Requests
{
    public class ManageCustomerAppointmentRequest
    {
        /// <summary>
        /// Computed on each read from Action through EnumHelper's GetDescription, so it follows the
        /// action the factory chose.
        /// </summary>
        public string ActionName => EnumHelper<AppointmentRequestType>.GetDescription(Action);

        public string PhoneNumber { get; private set; }

        public DateTime FromDate { get; private set; }

        public DateTime ToDate { get; private set; }

        public string SystemUser { get; private set; }

        public DateTime Date { get; private set; }

        public string Band { get; private set; }

        public AppointmentRequestType Action { get; private set; }

        private ManageCustomerAppointmentRequest()
        {

        }

        public static ManageCustomerAppointmentRequest CreateListRequest(string phoneNumber, DateTime fromDate, DateTime toDate)
        {
            return new ManageCustomerAppointmentRequest { Action = AppointmentRequestType.List, PhoneNumber = phoneNumber, FromDate = fromDate, ToDate = toDate };
        }

        public static ManageCustomerAppointmentRequest CreateScheduleRequest(string phoneNumber, DateTime date, string band)
        {
            // Schedule and Cancel stamp the fixed system user "s-portaluser"; List and Query leave
            // SystemUser null.
            return new ManageCustomerAppointmentRequest { Action = AppointmentRequestType.Schedule, PhoneNumber = phoneNumber, SystemUser = "s-portaluser", Date = date, Band = band};
        }

        public static ManageCustomerAppointmentRequest CreateQueryRequest(string phoneNumber)
        {
            return new ManageCustomerAppointmentRequest { Action = AppointmentRequestType.Query, PhoneNumber = phoneNumber };
        }

        public static ManageCustomerAppointmentRequest CreateCancelRequest(string phoneNumber)
        {
            return new ManageCustomerAppointmentRequest { Action = AppointmentRequestType.Cancel, PhoneNumber = phoneNumber, SystemUser = "s-portaluser" };
        }
    }
}
