// Stand-in for the Prirodex backend's CRM interactions (eportal getCustomerInteractionsDetail): the messages of a CRM
// customer whose start lies between the request's startDate and endDate (dd-MM-yyyy), newest first, a page of them
// (startingIndex, pageSize). Only the logged-in subscriber's own CRM customer id is answered.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;

namespace PrirodexServer
{
    public static class InboxEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            var today = DateTime.Today;
            Api.Protected(app, state, "/eportal/eCustomer/api/getCustomerInteractionsDetail", (subscriber, values, context) =>
            {
                var customerId = values["contactID"];
                if (string.IsNullOrEmpty(customerId) || customerId != subscriber.CrmCustomerId)
                    return Reply.Refused("interaction-001", "No interactions", "We could not find your customer details.");
                if (!DateTime.TryParseExact(values["startDate"], "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)
                    || !DateTime.TryParseExact(values["endDate"], "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var to))
                    return Reply.BadRequest("The dates must be given as dd-MM-yyyy.");
                int.TryParse(values["startingIndex"], out var first);
                if (!int.TryParse(values["pageSize"], out var size) || size <= 0)
                    size = 100;

                var interactions = state.Data.Interactions
                    .Where(i => i.CrmCustomerId == customerId && i.Start(today) >= from && i.Start(today) < to.AddDays(1))
                    .OrderByDescending(i => i.Start(today))
                    .Skip(Math.Max(0, first)).Take(size)
                    .Select(i => new
                    {
                        accountID = subscriber.Accounts.FirstOrDefault(a => a.Services.Any(s => s.ServiceId == i.ServiceId))?.BanNumber,
                        serviceId = i.ServiceId,
                        type = i.Type,
                        channel = i.Channel,
                        direction = "Outbound",
                        status = "Closed",
                        startDateTime = i.Start(today),
                        endDateTime = i.Start(today).AddMinutes(5),
                        interactionTitle = i.Title,
                        interactionSubTitle = i.SubTitle,
                        notes = i.Notes
                    }).ToList();
                return Reply.Ok(new { customerInteractions = interactions });
            });
        }
    }
}
