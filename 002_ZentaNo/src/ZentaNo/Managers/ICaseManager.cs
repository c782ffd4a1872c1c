/*
 * Creates cases and tickets and returns a string for each. The trailing params arrays let callers
 * pass any number of log items or descriptions, including none, and caseTypeLevel3RefId defaults
 * to null.
 */
using System.Threading.Tasks;
using ZentaNo.Enumerations;

namespace ZentaNo.Managers
{
    public interface ICaseManager
    {
        Task<string> CreateCaseAsync(CaseType caseType,
            string contactId,
            string source,
            string viewName,
            string caseTypeLevel3RefId = null,
            params string[] logItems);

        Task<string> CreateTicketAsync(string serviceID, string mobile, string email, string viewName, params string[] desciptions);
    }
}
