// Stand-in for the Prirodex backend's services behind the access jobs: the CRM cases and orders
// (CaseEndpoints), linking an account to a profile (eportal linkAccount), changing a password and deregistering
// (iam user api changePassword, deregister).
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class AccessEndpoints
    {
        private const string LinkOtp = "link";

        public static void Map(WebApplication app, ServerState state)
        {
            CaseEndpoints.Map(app, state);

            // Links an account of the operator's to the profile once the request shows the holder's ID and the number, with
            // the account number (mobile with prirodexAccountNumber, fixedLineResidential, fixedLineBusiness with the
            // business registration number) or with a one-time PIN sent to the mobile number (mobile, then mobileOTP).
            Api.Protected(app, state, "/eportal/eCustomer/api/linkAccount", (subscriber, values, context) =>
            {
                var type = values["associationType"];
                var number = type == "mobile" || type == "mobileOTP" ? values["msisdn"] : values["dn"];
                var found = state.Data.LinkableAccounts.FirstOrDefault(l => l.Account.Services.Any(s => s.ServiceNumber == number?.Trim()));
                if (found == null)
                    return Reply.Refused("link_number_err", "Account not found", "We could not find an account with this number.");
                if (found.HolderIdNumber != values["associationId"]?.Trim() || !string.Equals(found.HolderIdType, values["associationIdType"], StringComparison.OrdinalIgnoreCase))
                    return Reply.Refused("link_id_err", "Account not linked", "The ID number does not match the account holder's.");
                if (subscriber.Accounts.Any(a => a.BanNumber == found.Account.BanNumber))
                    return Reply.Refused("link_linked_err", "Already linked", "This account is already linked to your profile.");

                switch (type)
                {
                    case "mobile" when string.IsNullOrEmpty(values["prirodexAccountNumber"]):
                        state.SendOtp(LinkOtp, subscriber.Username, number.Trim());
                        return Reply.Ok(new { result = "OTP sent" }, "We have sent a one-time PIN to " + Api.Masked(number.Trim()) + ".");
                    case "mobileOTP":
                        var otpError = state.CheckOtp(LinkOtp, subscriber.Username, values["otp"], consume: true);
                        if (otpError != null)
                            return Reply.Refused(otpError, "One-time PIN", otpError == "otp_wrong" ? "The one-time PIN you entered is incorrect. Please try again." : "Please request a new one-time PIN.");
                        break;
                    case "mobile":
                    case "fixedLineResidential":
                    case "fixedLineBusiness":
                        var ban = type == "mobile" ? values["prirodexAccountNumber"] : values["ban"];
                        if (found.Account.BanNumber != ban?.Trim())
                            return Reply.Refused("link_ban_err", "Account not linked", "The account number does not match this number's account.");
                        if (type == "fixedLineBusiness" && found.BusinessRegNumber != values["businessRegNumber"]?.Trim())
                            return Reply.Refused("link_reg_err", "Account not linked", "The business registration number does not match the account's.");
                        break;
                    default:
                        return Reply.BadRequest("Unknown association type.");
                }

                var friendlyName = values["friendlyName"];
                foreach (var service in found.Account.Services.Where(s => s.ServiceNumber == number.Trim() && !string.IsNullOrEmpty(friendlyName)))
                    service.FriendlyName = friendlyName;
                subscriber.Accounts.Add(found.Account);
                foreach (var service in found.Account.Services)
                    state.SetSecurityLevel(service.ServiceNumber, service.SecurityLevel ?? "-1");
                return Reply.Ok(new { result = "Linked" }, "Your account has been linked.");
            });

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
