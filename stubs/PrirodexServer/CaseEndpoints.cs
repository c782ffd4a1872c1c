// Stand-in for the Prirodex backend's CRM cases and fulfilment orders (eportal): logging a case (createCase) or a
// ticket (createTicket), and listing a customer's cases (getCustomerCaseDetail, by ID number or service number) and
// orders (getCustomerOrders) for tracking.
// Logged out, the Public paths find them by the ID number alone; logged in, only the user's own are found.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class CaseEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            Api.Protected(app, state, "/eportal/eCustomer/api/createCase", (subscriber, values, context) =>
            {
                // Without a contact id (a query on an order) the case is the logged-in subscriber's own.
                if (!string.IsNullOrEmpty(values["contactid"]) && values["contactid"] != subscriber.CrmContactId)
                    return Reply.Refused("case-001", "Case not logged", "We could not find your contact details. Please try again later.");
                if (string.IsNullOrEmpty(values["casetitle"]) || string.IsNullOrEmpty(values["casetypelevel1referenceid"]))
                    return Reply.BadRequest("The case has no type.");

                var record = state.AddCase(new CaseRecord
                {
                    CrmContactId = subscriber.CrmContactId,
                    Title = values["casetitle"],
                    Type1 = values["casetypelevel1referenceid"],
                    Type2 = values["casetypelevel2referenceid"],
                    Type3 = values["casetypelevel3referenceid"],
                    Status = "Logged",
                    Source = values["source"],
                    ContactNumber = subscriber.ContactNumber,
                    Email = subscriber.Username,
                    LogNotes = Lines(values["lognote"])
                }, "CAS");
                return Reply.Ok(record.CaseReference, "Your case " + record.CaseReference + " has been logged.");
            });

            Api.Protected(app, state, "/eportal/eCustomer/api/createTicket", (subscriber, values, context) =>
            {
                var serviceNumber = values["affectedentityid"];
                if (!subscriber.Accounts.SelectMany(a => a.Services).Any(s => s.ServiceNumber == serviceNumber || s.ServiceId == serviceNumber))
                    return Reply.Refused("ticket-001", "Ticket not logged", "This service is not linked to your profile.");

                var record = state.AddCase(new CaseRecord
                {
                    CaseInd = "ticket",
                    CrmContactId = subscriber.CrmContactId,
                    Title = values["tickettype"] + ": " + values["symptom"],
                    Type1 = values["tickettype"],
                    Type2 = values["ticketsubtype"],
                    Type3 = values["symptom"],
                    Status = "Logged",
                    Source = values["targetsystem"],
                    ServiceNumber = serviceNumber,
                    ContactNumber = values["mobile"],
                    Email = values["emailaddress"],
                    LogNotes = Lines(values["description"])
                }, "TKT");
                return Reply.Ok(record.CaseReference, "Your ticket " + record.CaseReference + " has been logged.");
            });

            Api.Public(app, state, "/eportal/Public/api/getCustomerCaseDetail", (values, context) =>
                CaseDetail(state, null, values));
            Api.Protected(app, state, "/eportal/eCustomer/api/getCustomerCaseDetail", (subscriber, values, context) =>
                CaseDetail(state, subscriber, values));

            Api.Public(app, state, "/eportal/Public/api/getCustomerOrders", (values, context) =>
                Orders(state, null, values));
            Api.Protected(app, state, "/eportal/eFulfilment/api/getCustomerOrders", (subscriber, values, context) =>
                Orders(state, subscriber, values));
        }

        // The cases of an ID number's owner(s) or of a service number, newest first, within the dates asked for.
        private static IResult CaseDetail(ServerState state, Subscriber loggedIn, RequestValues values)
        {
            var idNumber = values["idNumber"]?.Trim();
            var serviceNumber = values["serviceNumber"]?.Trim();
            if (string.IsNullOrEmpty(idNumber) && string.IsNullOrEmpty(serviceNumber))
                return Reply.Refused("case-002", "Not found", "Please enter an ID number or a service number.");

            var owners = state.Data.Subscribers.Where(s => loggedIn == null || s == loggedIn).ToList();
            var contacts = owners.Where(s => !string.IsNullOrEmpty(idNumber) && s.IdNumber == idNumber).Select(s => s.CrmContactId).ToHashSet();
            var services = owners.SelectMany(s => s.Accounts).SelectMany(a => a.Services).Select(s => s.ServiceNumber).ToHashSet();
            var start = Date(values["startDate"]) ?? DateTime.MinValue;
            var end = Date(values["endDate"]) ?? DateTime.MaxValue;

            var cases = state.Data.Cases
                .Where(c => string.IsNullOrEmpty(serviceNumber)
                    ? contacts.Contains(c.CrmContactId)
                    : c.ServiceNumber == serviceNumber && (loggedIn == null || services.Contains(serviceNumber)))
                .Where(c => c.Created >= start && c.Created <= end)
                .OrderByDescending(c => c.Created)
                .ToList();
            var startIndex = int.TryParse(values["startIndex"], out var i) ? i : 0;
            var pageSize = int.TryParse(values["pageSize"], out var p) ? p : 20;

            return Reply.Ok(new Dictionary<string, object>
            {
                ["cases"] = cases.Skip(startIndex).Take(pageSize).Select(c => CaseReply(state, c)).ToList(),
                ["actionItems"] = null,
                ["totalNumberOfRecords"] = cases.Count.ToString(CultureInfo.InvariantCulture)
            });
        }

        private static Dictionary<string, object> CaseReply(ServerState state, CaseRecord c)
        {
            var owner = state.Data.Subscribers.FirstOrDefault(s => s.CrmContactId == c.CrmContactId);
            return new Dictionary<string, object>
            {
                ["caseInd"] = c.CaseInd,
                ["caseFriendlyStatus"] = c.FriendlyStatus ?? c.Status,
                ["logNotes"] = c.LogNotes,
                ["caseTitle"] = c.Title,
                ["caseReference"] = c.CaseReference,
                ["status"] = c.Status,
                ["statusDescription"] = c.FriendlyStatus ?? c.Status,
                ["customerReportedDate"] = Text(c.Created),
                ["caseCreatedDate"] = Text(c.Created),
                ["caseClearDate"] = c.Cleared.HasValue ? Text(c.Cleared.Value) : null,
                ["customerName"] = owner == null ? null : owner.Firstname + " " + owner.Lastname,
                ["affectedEntityID"] = c.ServiceNumber,
                ["affectedEntityType"] = c.ServiceNumber == null ? null : "ServiceID",
                ["affectedEntityAlias"] = c.ServiceNumber,
                ["type1"] = c.Type1,
                ["type2"] = c.Type2,
                ["type3"] = c.Type3,
                ["caseCategory"] = c.Type2,
                ["contactNumber"] = c.ContactNumber,
                ["contactMediaType"] = c.Email == null ? null : "Email",
                ["contactMediaValue"] = c.Email,
                ["crmContactID"] = c.CrmContactId,
                ["sourceSystem"] = c.Source ?? ""
            };
        }

        // The orders of an ID number's owner; logged in, only when the ID number is the user's.
        private static IResult Orders(ServerState state, Subscriber loggedIn, RequestValues values)
        {
            var idNumber = values["idNumber"]?.Trim();
            if (string.IsNullOrEmpty(idNumber))
                return Reply.Refused("order-001", "Not found", "Please enter an ID number.");

            var orders = state.Data.Orders
                .Where(o => o.IdNumber == idNumber && (loggedIn == null || loggedIn.IdNumber == idNumber))
                .OrderByDescending(o => o.OrderDate)
                .Select(o => new
                {
                    orderNumber = o.OrderNumber,
                    orderStatus = o.Status,
                    orderDate = o.OrderDate,
                    offerName = o.OfferName,
                    translatedOfferName = o.OfferName,
                    serviceID = o.ServiceId,
                    orderMessageIndicator = string.IsNullOrEmpty(o.FriendlyMessage) ? "N" : "Y",
                    friendlyOrderStatus = o.FriendlyStatus ?? o.Status,
                    friendlyOrderMessage = o.FriendlyMessage
                }).ToArray();
            return Reply.Ok(new { orderDetails = orders });
        }

        private static List<string> Lines(string text) =>
            (text ?? "").Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();

        private static DateTime? Date(string text) =>
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;

        private static string Text(DateTime date) => date.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
    }
}
