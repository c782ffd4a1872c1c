// Stand-in for the Prirodex backend's services behind the access jobs (J01-J11): the CRM cases and orders
// (CaseEndpoints), linking an account to a profile (eportal linkAccount), changing a password and deregistering
// (iam user api changePassword, deregister).
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class AccessEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            CaseEndpoints.Map(app, state);

            // The current password is checked; the new one (twice) follows the registration's rule.
            Api.Protected(app, state, "/iam/user/api/changePassword", (subscriber, values, context) =>
            {
                if (values["password"] != subscriber.Password)
                    return Reply.Refused("cp_password_err", "Password not changed", "Your current password is incorrect.");
                if (values["newPassword"] != values["newPassword2"])
                    return Reply.Refused("cp_match_err", "Password not changed", "The new passwords do not match.");
                var passwordError = CredentialEndpoints.PasswordError(values["newPassword"]);
                if (passwordError != null)
                    return Reply.Refused("cp_rule_err", "Password not changed", passwordError);

                state.ResetPassword(subscriber, values["newPassword"]);
                return Reply.Ok(null, "Your password has been changed.");
            });

            // Removes the profile (its linked accounts stay with the operator): it can no longer log in.
            Api.Protected(app, state, "/iam/user/api/deregister", (subscriber, values, context) =>
            {
                state.Data.Subscribers.Remove(subscriber);
                Console.WriteLine($"Profile {subscriber.Username} deregistered ({values["application"]})");
                return Reply.Ok(null, "Your profile has been deregistered.");
            });
        }
    }
}
