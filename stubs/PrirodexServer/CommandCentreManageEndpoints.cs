// Stand-in for the Prirodex backend's Command Centre manage and subscription services: spend limits (getSpendLimit,
// setAdditionalSpendLimit, setPermanentSpendLimit), out-of-bundle behaviour, content subscriptions with double opt-in
// (getDoubleOptInHistory, updateDoubleOptInStatus, requestSubscriberOptOut), the SIM's PUK, device details (getIMEI,
// getModelDevice), multi-SIM and the GIS coverage service (ucmTechAPI).
// Each works on the logged-in subscriber's own lines.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class CommandCentreManageEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            Line(app, state, "/eportal/eCustomer/api/getSpendLimit", "msisdn", (subscriber, line, service, values) => Reply.Ok(SpendLimits(line)));

            // The additional limit holds for this month, on top of the permanent one.
            Line(app, state, "/eportal/eCustomer/api/setAdditionalSpendLimit", "msisdn", (subscriber, line, service, values) =>
            {
                var amount = Amount(values["amount"]);
                if (amount == null)
                    return Reply.Refused("spend-001", "Spend limit", "Please choose a valid spend limit amount.");
                line.AdditionalSpendLimit = amount.Value;
                return Reply.Ok(SpendLimits(line));
            });

            Line(app, state, "/eportal/eCustomer/api/setPermanentSpendLimit", "msisdn", (subscriber, line, service, values) =>
            {
                var amount = Amount(values["amount"]);
                if (amount == null)
                    return Reply.Refused("spend-001", "Spend limit", "Please choose a valid spend limit amount.");
                line.PermanentSpendLimit = amount.Value;
                return Reply.Ok(SpendLimits(line));
            });

            Line(app, state, "/fulfilment/protected/api/getOutOfBundleBehaviour", "prirodexMSISDN", (subscriber, line, service, values) =>
                Reply.Ok(new { oobOption = line.OutOfBundle }));

            // Success carries no customer message: the app goes on to its success screen only then.
            Line(app, state, "/fulfilment/protected/api/setOutOfBundleBehaviour", "prirodexMSISDN", (subscriber, line, service, values) =>
            {
                var option = values["newOOBoption"]?.Trim().ToUpperInvariant();
                if (option != "REDIRECT" && option != "NOREDIRECT")
                    return Reply.Refused("oob-001", "Out of bundle", "Please choose how your data should behave out of bundle.");
                line.OutOfBundle = option;
                return Reply.Ok(option);
            });

            Line(app, state, "/eportal/eFulfilment/api/getDoubleOptInHistory", "subscriberMsisdn", (subscriber, line, service, values) =>
                Reply.Ok(new { type = line.ContentSubscriptions.Select(c => OptInItem(c, service.ServiceNumber)).ToList() }));

            // The subscriber's answer to a pending subscription: yes makes it active, no rejects it.
            Api.Protected(app, state, "/eportal/eFulfilment/api/updateDoubleOptInStatus", (subscriber, values, context) =>
            {
                var subscription = FindSubscription(state, subscriber, values["serviceId"], values["transactionId"], values["tokenId"], out var service);
                if (subscription == null)
                    return Reply.Refused("doi-001", "Content services", "We could not find this content service request.");
                if (subscription.Status != "Pending")
                    return Reply.Refused("doi-002", "Content services", "You have already answered this content service request.");
                var yes = string.Equals(values["subscriberResponse"]?.Trim(), "yes", StringComparison.OrdinalIgnoreCase);
                subscription.SubscriberResponse = yes ? "Yes" : "No";
                subscription.Status = yes ? "Active" : "Rejected";
                subscription.OptInResponseDateTime = Now();
                Console.WriteLine($"Content service {subscription.PartnerName} for {service.ServiceNumber}: {subscription.Status}");
                return Reply.Ok();
            });

            Api.Protected(app, state, "/eportal/eFulfilment/api/requestSubscriberOptOut", (subscriber, values, context) =>
            {
                var line = state.OwnLine(subscriber, values["subscriberMsisdn"], out var service);
                var subscription = line?.ContentSubscriptions.FirstOrDefault(c => c.PartnerId == values["partnerId"] && c.TokenId == values["tokenId"] && c.Status == "Active");
                if (subscription == null)
                    return Reply.Refused("doi-003", "Content services", "You have no active subscription to this content service.");
                subscription.Status = "Cancelled";
                subscription.OptOutDateTime = Now();
                Console.WriteLine($"SMS to {service.ServiceNumber}: You have been unsubscribed from {subscription.PartnerName}.");
                return Reply.Ok();
            });

            // The PUK is only shown to the subscriber who gives the profile's password again.
            Line(app, state, "/eportal/eCustomer/api/getPuk", "msisdn", (subscriber, line, service, values) =>
            {
                if (values["password"] != subscriber.Password)
                    return Reply.Refused("puk-001", "Incorrect password", "The password you entered is incorrect. Please try again.");
                if (string.IsNullOrEmpty(line.Puk))
                    return Reply.Refused("puk-002", "View PUK", "This number has no SIM card with a PUK.");
                return Reply.Ok(new { puk = line.Puk });
            });

            Line(app, state, "/eportal/eCustomer/api/getIMEI", "msisdn", (subscriber, line, service, values) =>
                string.IsNullOrEmpty(line.Imei)
                    ? Reply.Refused("dev-001", "Device details", "We could not find a device on this number.")
                    : Reply.Ok(new { imei = line.Imei }));

            Line(app, state, "/jaguar/protected/api/getModelDevice", "msisdn", (subscriber, line, service, values) =>
                string.IsNullOrEmpty(line.DeviceMake)
                    ? Reply.Refused("dev-001", "Device details", "We could not find a device on this number.")
                    : Reply.Ok(new { deviceInfo = new { make = line.DeviceMake, model = line.DeviceModel } }));

            Line(app, state, "/eportal/eCustomer/api/getMultiSimPrimaryOptions", "msisdn", (subscriber, line, service, values) =>
                line.MultiSim == null
                    ? NotMultiSim()
                    : Reply.Ok(line.MultiSim.Sims.Select(s => new { msisdn = s.Msisdn, isPrimary = s.Msisdn == line.MultiSim.Primary, status = s.Status }).ToList()));

            Line(app, state, "/eportal/eCustomer/api/getMultiSimGroupInfo", "msisdn", (subscriber, line, service, values) =>
                line.MultiSim == null
                    ? NotMultiSim()
                    : Reply.Ok(line.MultiSim.Sims.Select(s => new { msisdn = s.Msisdn, isPrimary = s.Msisdn == line.MultiSim.Primary ? "true" : "false", status = s.Status }).ToList()));

            Line(app, state, "/eportal/eCustomer/api/setMultisimPrimary", "multisim", (subscriber, line, service, values) =>
            {
                if (line.MultiSim == null)
                    return NotMultiSim();
                var primary = line.MultiSim.Sims.FirstOrDefault(s => s.Msisdn == values["primarysim"]?.Trim());
                if (primary == null)
                    return Reply.Refused("msim-002", "Manage Multi-SIM", "This SIM card is not part of your multi-SIM group.");
                line.MultiSim.Primary = primary.Msisdn;
                return Reply.Ok();
            });

            // The GIS coverage service: an address it knows, first answered with the address to verify (its AMID), then
            // with what the network offers there. An address it has no record of has no coverage.
            app.MapGet("/apps/api/ucmTechAPI", (HttpRequest request) =>
            {
                CoverageAddress address;
                lock (state.Sync)
                    address = state.FindAddress(request.Query["ADDRESS"]);
                if (address == null || !address.Covered)
                    return Results.Json(new { errorCode = 404, errorString = "NO_COVERAGE", message = "There is no coverage information for this address." }, statusCode: StatusCodes.Status404NotFound);

                var amid = request.Query["AMID"].ToString();
                var verify = string.IsNullOrEmpty(amid)
                    ? new[] { new { AMID = address.Amid, DIST = "0", LR_Address = address.Address, LR_LAT = Text(address.Lat), LR_LON = Text(address.Lng) } }
                    : null;
                return Reply.Json(new
                {
                    errorCode = 0,
                    errorString = "",
                    message = "OK",
                    results = new
                    {
                        items = new[]
                        {
                            new
                            {
                                payload = new
                                {
                                    SEQUENCE_ID = request.Query["SEQUENCE_ID"].ToString(),
                                    AMID = address.Amid,
                                    ADDRESS = address.Address,
                                    LAT = Text(address.Lat),
                                    LON = Text(address.Lng),
                                    TM3G = address.Tm3g,
                                    TMLTE = address.Tmlte,
                                    TMLTEADV = address.Tmlteadv,
                                    FTTHBoundary = address.Ftth,
                                    VDSLBoundary = address.Vdsl,
                                    DSLBoundary = address.Dsl,
                                    fibreProductSpeed = address.FibreProductSpeed,
                                    fibreProductSpeedUnit = address.FibreProductSpeedUnit,
                                    productSpeed = address.ProductSpeed,
                                    productSpeedUnit = address.ProductSpeedUnit
                                }
                            }
                        }
                    },
                    AddressVerify = verify
                });
            });

            GoogleMapsEndpoints.Map(app, state);
        }

        // A protected call about one of the logged-in subscriber's lines, named by the request's value msisdnKey.
        private static void Line(WebApplication app, ServerState state, string path, string msisdnKey, Func<Subscriber, ManagedLine, Service, RequestValues, IResult> handler)
        {
            Api.Protected(app, state, path, (subscriber, values, context) =>
            {
                var line = state.OwnLine(subscriber, values[msisdnKey], out var service);
                if (line == null)
                    return Reply.Refused("line-001", "Unknown number", "This number is not linked to your profile.");
                return handler(subscriber, line, service, values);
            });
        }

        private static object SpendLimits(ManagedLine line) => new
        {
            permanentSpendLimit = line.PermanentSpendLimit,
            additionalSpendLimit = line.AdditionalSpendLimit,
            currentSpendLimit = line.PermanentSpendLimit + line.AdditionalSpendLimit,
            usedSpendLimit = line.UsedSpendLimit,
            remainingSpendLimit = Math.Max(0, line.PermanentSpendLimit + line.AdditionalSpendLimit - line.UsedSpendLimit),
            futureSpendLimit = line.PermanentSpendLimit,
            futureLimitEffectiveDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1)
        };

        private static decimal? Amount(string value) =>
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var amount) && amount > 0 ? amount : null;

        private static object OptInItem(ContentSubscription c, string msisdn) => new
        {
            partnerId = c.PartnerId,
            partnerMSISDN = c.PartnerMsisdn,
            partnerName = c.PartnerName,
            partnerDescription = c.PartnerDescription,
            subscriberMSISDN = msisdn,
            amountInCents = c.AmountInCents,
            contentID = c.ContentId,
            contentType = c.ContentType,
            contentDescription = c.ContentDescription,
            contentFrequency = c.ContentFrequency,
            expiryDateTime = "",
            bearerType = c.BearerType,
            recurringContentFrequency = 1,
            transactionID = c.TransactionId,
            tokenId = c.TokenId,
            subscriberResponse = c.SubscriberResponse ?? "",
            optInRequestDateTime = c.OptInRequestDateTime ?? "",
            optInResponseDateTime = c.OptInResponseDateTime ?? "",
            optOutDateTime = c.OptOutDateTime ?? "",
            status = c.Status
        };

        // A request is found by its transaction and token among the subscriber's lines (the number itself, serviceId,
        // narrows the search when it is given).
        private static ContentSubscription FindSubscription(ServerState state, Subscriber subscriber, string msisdn, string transactionId, string tokenId, out Service service)
        {
            service = null;
            foreach (var own in subscriber.Accounts.SelectMany(a => a.Services).Where(s => string.IsNullOrEmpty(msisdn) || s.ServiceNumber == msisdn))
            {
                var line = state.OwnLine(subscriber, own.ServiceNumber, out service);
                var subscription = line.ContentSubscriptions.FirstOrDefault(c => c.TransactionId == transactionId && c.TokenId == tokenId);
                if (subscription != null)
                    return subscription;
            }
            return null;
        }

        private static IResult NotMultiSim() =>
            Reply.Refused("msim-001", "Manage Multi-SIM", "This number is not part of a multi-SIM contract.");

        private static string Now() => DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

        private static string Text(double value) => value.ToString(CultureInfo.InvariantCulture);
    }
}
