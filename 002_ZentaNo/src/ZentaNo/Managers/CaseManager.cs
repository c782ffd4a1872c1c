using System;
using System.Threading.Tasks;
using ZentaNo.Enumerations;
using ZentaNo.Requests;
using ZentaNo.Services;

namespace ZentaNo.Managers
{
	/// <summary>
	/// Logs cases and tickets with the operator (not my account, billing disputes, upgrades, blacklisting, move line,
	/// account changes, queries on a tracked item) and gives back the reference the backend made for them.
	/// </summary>
	public class CaseManager : BaseManager, ICaseManager
	{
		protected ICustomerService CustomerService { get; private set; }

		public CaseManager(ICustomerService customerService)
		{
			CustomerService = customerService;
		}

		public async Task<string> CreateCaseAsync(CaseType caseType, string contactId, string source, string viewName, string caseTypeLevel3RefId = null, params string[] logItems)
		{
			var request = new CreateCaseRequest(caseType, caseTypeLevel3RefId)
			{
				ContactId = contactId,
				Source = source,
				LogNote = string.Join(Environment.NewLine, logItems ?? new string[0])
			};

			var response = await CustomerService.CreateCaseAsync(request, viewName).ConfigureAwait(false);
			CheckServiceResponse(response);
			return response.CaseId;
		}

		public async Task<string> CreateTicketAsync(string serviceID, string mobile, string email, string viewName, params string[] desciptions)
		{
			var request = new CreateTicketRequest(serviceID, mobile, email, string.Join(Environment.NewLine, desciptions ?? new string[0]));

			var response = await CustomerService.CreateTicketAsync(request, viewName).ConfigureAwait(false);
			CheckServiceResponse(response);
			return response.clientReference;
		}
	}
}
