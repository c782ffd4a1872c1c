// Stand-in for the Prirodex backend's services behind the access jobs (J01-J11): the CRM cases and orders
// (CaseEndpoints), linking an account to a profile (eportal linkAccount), changing a password and deregistering
// (iam user api changePassword, deregister).
using Microsoft.AspNetCore.Builder;

namespace PrirodexServer
{
    public static class AccessEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            CaseEndpoints.Map(app, state);
        }
    }
}
