/*
 * Declares one call that manages a customer appointment, with all details carried in a
 * ManageCustomerAppointmentRequest.
 */
using System.Threading.Tasks;
using ZentaNo.Requests;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IAppointmentService
	{
		Task <ManageCustomerAppointmentResponse> ManageCustomerAppointmentAsync(ManageCustomerAppointmentRequest request, string viewName);
	}
}
