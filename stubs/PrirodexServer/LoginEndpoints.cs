// Stand-in for the Prirodex backend's login: the mobile OAM REST authentication the app uses (a client
// registration handle, then a user token; beta-login oic_rest), the older single sign-on form login (eservices),
// and what the app fetches right after logging in: the profile (iam viewProfileDetails) and the linked accounts and
// services (eportal getAssociatedCustomerAccounts, getCustomerAssociatedServices).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class LoginEndpoints
    {
        private const string ServiceDomain = "MobileServiceDomain";
        private const string ClientId = "Prirodex";
        private const string LoginPage = "/sso/login";
        private const string LoginSubmit = "/sso/auth";
        private const string LoginSuccess = "/access-manager/protected/view/myaccount";

        public static void Map(WebApplication app, ServerState state)
        {
            // Mobile OAM, step 1: the user's credentials give a client registration handle.
            Api.Public(app, state, "/oic_rest/rest/mobileoamauthentication/register", (values, context) =>
            {
                var refusal = CheckTokenRequest(context, values, "CLIENTREGHANDLE");
                if (refusal != null)
                    return refusal;

                var error = state.CheckCredentials(values["X-Idaas-Rest-Subject-Username"], values["X-Idaas-Rest-Subject-Password"], out var subscriber);
                if (error != null)
                    return CredentialsRefused(error);

                return Token("CLIENTREGHANDLE", state.RegisterClient(subscriber));
            });

            // Mobile OAM, step 2: the handle (X-Idaas-Rest-Authorization: UIDPASSWORD cred="base64(Prirodex:handle)")
            // and the credentials give the user token; the login's session cookie comes with it.
            Api.Public(app, state, "/oic_rest/rest/mobileoamauthentication/authenticate", (values, context) =>
            {
                var refusal = CheckTokenRequest(context, values, "USERTOKEN");
                if (refusal != null)
                    return refusal;

                var username = values["X-Idaas-Rest-Subject-Username"];
                var handleUser = state.ClientHandleUser(ClientHandle(context.Request.Headers["X-Idaas-Rest-Authorization"].ToString()));
                if (handleUser == null || !string.Equals(handleUser, username?.Trim(), StringComparison.OrdinalIgnoreCase))
                    return Reply.Unauthorized("client_reg_err", "Login failed", "Your login could not be completed. Please try again.");

                var error = state.CheckCredentials(username, values["X-Idaas-Rest-Subject-Password"], out var subscriber);
                if (error != null)
                    return CredentialsRefused(error);

                return Token("USERTOKEN", Api.StartSession(state, context, subscriber));
            });

            // Single sign-on form login: eservices sends the browser to the login page with a store token and the
            // submit URL; the submitted form logs in and goes on to "my account", or back to the page with p_error_code.
            app.MapGet("/eservices", (HttpContext context) =>
            {
                string token;
                lock (state.Sync)
                    token = state.IssueStoreToken();
                var self = Self(context);
                return Results.Redirect(self + LoginPage + "?site2pstoretoken=" + token
                    + "&p_submit_url=" + Uri.EscapeDataString(self + LoginSubmit)
                    + "&p_cancel_url=" + Uri.EscapeDataString(self + "/eservices"));
            });

            app.MapGet(LoginPage, (HttpContext context) =>
            {
                var error = context.Request.Query["p_error_code"].ToString();
                var text = string.IsNullOrEmpty(error) ? "" : "<p>" + WebUtility.HtmlEncode(CredentialsMessage(error)) + "</p>";
                return Results.Content("<html><body><h1>Prirodex login</h1>" + text + "</body></html>", "text/html");
            });

            app.MapPost(LoginSubmit, async (HttpContext context) =>
            {
                var values = await RequestValues.ReadAsync(context.Request);
                lock (state.Sync)
                {
                    var error = state.UseStoreToken(values["site2pstoretoken"]) ? null : "login_fail_err";
                    Subscriber subscriber = null;
                    error ??= state.CheckCredentials(values["ssousername"], values["password"], out subscriber);
                    if (error != null)
                        return Results.Redirect(Self(context) + LoginPage + "?p_error_code=" + error);

                    Api.StartSession(state, context, subscriber);
                    return Results.Redirect(Self(context) + LoginSuccess);
                }
            });

            app.MapGet(LoginSuccess, (HttpContext context) =>
            {
                Subscriber subscriber;
                lock (state.Sync)
                    subscriber = Api.LoggedIn(state, context);
                if (subscriber == null)
                    return Results.Redirect(Self(context) + "/eservices");
                return Results.Content("<html><body><h1>My account</h1><p>" + WebUtility.HtmlEncode(subscriber.Firstname + " " + subscriber.Lastname) + "</p></body></html>", "text/html");
            });

            Api.Protected(app, state, "/iam/user/api/viewProfileDetails", (subscriber, values, context) =>
                Reply.Ok(new
                {
                    user = new
                    {
                        firstname = subscriber.Firstname,
                        idNumber = subscriber.IdNumber,
                        idType = subscriber.IdType,
                        lastname = subscriber.Lastname,
                        username = subscriber.Username,
                        supervisorInitiated = false,
                        notifications = subscriber.Notifications,
                        tc = subscriber.Tc,
                        canChangeIDNumber = false
                    }
                }));

            Api.Protected(app, state, "/eportal/eCustomer/api/getAssociatedCustomerAccounts", (subscriber, values, context) =>
                Reply.Ok(subscriber.Accounts.Select(account => new Dictionary<string, object>
                {
                    ["userId"] = subscriber.UserId,
                    ["username"] = subscriber.Username,
                    ["documentNumber"] = subscriber.IdNumber,
                    ["customerName"] = subscriber.Firstname + " " + subscriber.Lastname,
                    ["customerType"] = account.CustomerType,
                    ["customberSubType"] = account.CustomerSubType,
                    ["crmFinancialAccountID"] = account.CrmFinancialAccountId,
                    ["banNumber"] = account.BanNumber,
                    ["banName"] = account.BanName,
                    ["banDescription"] = account.PayType + " account",
                    ["source"] = account.Source,
                    ["domainIndicator"] = account.DomainIndicator,
                    ["friendlyName"] = account.FriendlyName,
                    ["hidden"] = account.Hidden,
                    ["banStatus"] = account.Status,
                    ["role"] = account.Role,
                    ["customerApprovalRequired"] = "N",
                    ["serviceId"] = account.Services.FirstOrDefault()?.ServiceId,
                    ["crmContactId"] = subscriber.CrmContactId,
                    ["fnCrmDateUpdated"] = null,
                    ["prefectenceId"] = null,
                    ["payType"] = account.PayType,
                    ["billedOnCMSS"] = account.Source == "CMSS" ? "Y" : "N",
                    ["serviceNumber"] = account.Services.FirstOrDefault()?.ServiceNumber
                }).ToList()));

            Api.Protected(app, state, "/eportal/eCustomer/api/getCustomerAssociatedServices", (subscriber, values, context) =>
                Reply.Ok(subscriber.Accounts.SelectMany(account => account.Services.Select(service => new
                {
                    accountNumber = account.BanNumber,
                    banID = account.BanNumber,
                    banNumber = account.BanNumber,
                    crmContactId = subscriber.CrmContactId,
                    crmCustomerId = subscriber.CrmCustomerId,
                    serviceId = service.ServiceId,
                    version = "4",
                    customerName = subscriber.Firstname + " " + subscriber.Lastname,
                    customerSubType = account.CustomerSubType,
                    customerType = account.CustomerType,
                    documentNumber = subscriber.IdNumber,
                    documentType = subscriber.IdType,
                    financialAccountId = account.CrmFinancialAccountId,
                    friendlyName = service.FriendlyName,
                    hasBan = !string.IsNullOrEmpty(account.BanNumber),
                    hidden = service.Hidden,
                    offer = service.Offer,
                    serviceNumber = service.ServiceNumber,
                    serviceType = service.ProductTypeIndicator,
                    source = account.Source,
                    state = service.Status,
                    status = service.Status,
                    userId = subscriber.UserId,
                    username = subscriber.Username,
                    productName = service.ProductName,
                    productTypeIndicator = service.ProductTypeIndicator,
                    productId = service.ProductId,
                    securityLevel = state.SecurityLevel(service.ServiceNumber),
                    securityFriendlyName = ServerState.FriendlySecurityLevel(state.SecurityLevel(service.ServiceNumber)),
                    planType = service.PlanType,
                    productEntityRef = service.ServiceId,
                    friendlyProductEntityRef = service.FriendlyName,
                    madChannelProductInd = "Y"
                })).ToList()));
        }

        private static IResult CheckTokenRequest(HttpContext context, RequestValues values, string tokenType)
        {
            if (context.Request.Headers["X-IDAAS-SERVICEDOMAIN"].ToString() != ServiceDomain)
                return Reply.BadRequest("Unknown service domain.");
            if (values["X-Idaas-Rest-New-Token-Type-To-Create"] != tokenType || values["clientId"] != ClientId)
                return Reply.BadRequest("This token cannot be made here.");
            return null;
        }

        private static IResult Token(string type, string value) =>
            Reply.Json(new Dictionary<string, object>
            {
                ["X-Idaas-Rest-Token-Type"] = type,
                ["X-Idaas-Rest-Token-Value"] = value
            });

        // The handle inside UIDPASSWORD cred="base64(clientId:handle)", or null.
        private static string ClientHandle(string authorization)
        {
            var match = Regex.Match(authorization ?? "", "cred=\"([^\"]*)\"");
            if (!match.Success)
                return null;
            try
            {
                var cred = Encoding.UTF8.GetString(Convert.FromBase64String(match.Groups[1].Value));
                return cred.StartsWith(ClientId + ":") ? cred.Substring(ClientId.Length + 1) : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static IResult CredentialsRefused(string error) =>
            Reply.Unauthorized(error, error == "acct_lock_err" ? "Account locked" : "Invalid credentials", CredentialsMessage(error));

        private static string CredentialsMessage(string error) => error switch
        {
            "null_uname_pwd_err" => "You must enter a valid username",
            "null_password_err" => "You must enter your username and password",
            "acct_lock_err" => "Due to 3 unsuccessful login attempts, we have locked your Prirodex account.",
            _ => "The username or password entered is incorrect. Please check your credentials, and try again."
        };

        private static string Self(HttpContext context) => context.Request.Scheme + "://" + context.Request.Host;
    }
}
