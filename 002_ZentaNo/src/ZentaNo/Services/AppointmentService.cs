/*
 * Builds the parameters for one appointment action, chosen by request.Action, and posts them to a
 * single manage-appointment endpoint. Any failure during the post is swallowed and reported as a
 * null result.
 */
using ZentaNo.Enumerations;
using ZentaNo.Requests;
using ZentaNo.Responses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace ZentaNo.Services
{
    public class AppointmentService : BaseService, IAppointmentService
    {
        protected const string MANAGER_CUSTOMER_APPOINTMENT = "https://apps.operator.example/jaguar/public/api/manageCustomerAppointment";

        public AppointmentService(IRestService restService) : base(restService)
        {

        }

        public async Task<ManageCustomerAppointmentResponse> ManageCustomerAppointmentAsync(ManageCustomerAppointmentRequest request, string viewName)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("action", request.ActionName);
            parameters.Add("dn", request.PhoneNumber);

            // Which keys join action and dn depends on Action: List adds fromdate and todate,
            // Cancel adds systemuser, and Schedule adds systemuser, date and band; any other value
            // sends only action and dn.
            if (request.Action == AppointmentRequestType.List)
            {
                // Dates use the standard "s" sortable pattern: year first, a T before the time,
                // and no time-zone suffix.
                parameters.Add("fromdate", request.FromDate.ToString("s"));
                parameters.Add("todate", request.ToDate.ToString("s"));
            }
            if (request.Action == AppointmentRequestType.Schedule || request.Action == AppointmentRequestType.Cancel)
            {
                parameters.Add("systemuser", request.SystemUser);
            }
            if (request.Action == AppointmentRequestType.Schedule)
            {
                parameters.Add("date", request.Date.ToString("s"));
                parameters.Add("band", request.Band);
            }

            AddParamsVersion(parameters, 1);

            try
            {
                // Any exception from the post is caught and the method falls through to return
                // null, so callers must test for null instead of catching.
                return await RestService.PostAsync<ManageCustomerAppointmentResponse>(MANAGER_CUSTOMER_APPOINTMENT, false, parameters, null, 0, viewName, "").ConfigureAwait(false);
            }
            catch (Exception)
            {
            }

            return null;
        }



       
    }


}
