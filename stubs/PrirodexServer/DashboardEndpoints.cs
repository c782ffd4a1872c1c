// Stand-in for the Prirodex backend's product and usage services: a product's details (eCustomer
// getProduct) and its or its account's name (updateFriendlyName), its wallet (onnet getBalance), its subscription
// (onnet getSubscriptionDetails), its remaining allowances (onnet getFreeResources, eBilling getFixedVoiceFreeResources,
// getPrirodexInternetServiceUsage) and its usage by month (eBilling getBillingUsageHistorySummary and Detail). Every
// figure is computed from the product's Balances and its usage record (DashboardData.cs). The onnet services answer a
// logged-in subscriber for their own numbers, and without login only for the number the phone is on-net as.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class DashboardEndpoints
    {
        private const decimal BytesInMB = 1048576m;

        public static void Map(WebApplication app, ServerState state)
        {
            Api.Protected(app, state, "/eportal/eCustomer/api/getProduct", (subscriber, values, context) =>
            {
                var (account, service) = ServerState.Owned(subscriber, s => s.ProductId == values["productId"]);
                if (service == null)
                    return Reply.Refused("product-001", "Product unknown", "We could not find this product on your profile.");
                return Reply.Ok(Product(state, account, service));
            });

            MapOnnet(app, state, "getBalance", (service, values) => Reply.Ok(new
            {
                msisdn = service.ServiceNumber,
                status = service.Status,
                balances = new[]
                {
                    new
                    {
                        accountType = "MAIN",
                        description = "Airtime",
                        balanceAmount = service.Balances.Airtime,
                        balanceDate = (DateTime?)EndOfMonth(),
                        showExpiry = false,
                        rank = 1,
                        tooltipTitle = "Airtime",
                        tooltipValue = "Airtime to use for calls, SMSs and data out of bundle."
                    }
                }
            }));

            MapOnnet(app, state, "getSubscriptionDetails", (service, values) =>
                Reply.Ok(new { name = service.FriendlyName, productName = service.ProductName }));

            MapOnnet(app, state, "getFreeResources", (service, values) => Reply.Ok(FreeResources(state, service)));

            // The free minutes of the account's fixed lines.
            Api.Protected(app, state, "/eportal/eBilling/api/getFixedVoiceFreeResources", (subscriber, values, context) =>
            {
                var account = subscriber.Accounts.FirstOrDefault(a => a.BanNumber == values["ban"]);
                if (account == null || subscriber.CrmCustomerId != values["customerid"])
                    return Reply.Refused("fixed-001", "Account unknown", "We could not find this account on your profile.");
                return Reply.Ok(new
                {
                    freeResourceDetail = new
                    {
                        quotasDetail = new object[0],
                        freeMinutesDetail = account.Services.Where(s => s.ProductTypeIndicator == "F").Select(s =>
                        {
                            var used = state.UsageOf(s.ServiceNumber).VoiceUsedMinutes;
                            return new
                            {
                                dn = s.ServiceNumber,
                                createdDate = StartOfMonth().ToString("yyyy-MM-dd"),
                                lastDateFreeMinutesCalculated = DateTime.Today.ToString("yyyy-MM-dd"),
                                allowedTotal = (double)(s.Balances.VoiceMinutes + used),
                                usedTotal = (double)used,
                                uom = "MINUTES",
                                pricePlan = s.ProductId,
                                featureCode = "FREEMIN",
                                pricePlanDescription = s.Offer,
                                previousMonth = state.UsageOf(s.ServiceNumber).History.FirstOrDefault()?.VoiceMinutes.ToString(CultureInfo.InvariantCulture) ?? "0",
                                limitTotal = (s.Balances.VoiceMinutes + used).ToString(CultureInfo.InvariantCulture)
                            };
                        }).ToList()
                    }
                });
            });

            // An ISP product's data, by its access user name: the in-bundle data (its Balances' data plus what was used).
            Api.Protected(app, state, "/eportal/eBilling/api/getPrirodexInternetServiceUsage", (subscriber, values, context) =>
            {
                var (_, service) = ServerState.Owned(subscriber, s => s.ProductTypeIndicator == "I"
                    && string.Equals(state.UsageOf(s.ServiceNumber).AccessUserName, values["serviceid"], StringComparison.OrdinalIgnoreCase));
                if (service == null)
                    return Reply.Refused("isp-001", "Service unknown", "We could not find this internet service on your profile.");
                var used = state.UsageOf(service.ServiceNumber).DataUsedMB * BytesInMB;
                return Reply.Ok(new
                {
                    access = new[]
                    {
                        new
                        {
                            quota = new[]
                            {
                                new
                                {
                                    serviceDescription = service.Offer,
                                    serviceCatergory = "CAPPED",
                                    serviceStatus = service.Status,
                                    inbundleData = service.Balances.DataMB * BytesInMB + used,
                                    inbundleDataUsed = used,
                                    remainingTopUp = 0m,
                                    quotaExpiryDate = (DateTime?)EndOfMonth(),
                                    topUpExpiry = (DateTime?)null
                                }
                            }
                        }
                    }
                });
            });

            // Renames one of the subscriber's products (type serviceNumber) or billing accounts (type banNumber).
            Api.Protected(app, state, "/eportal/eCustomer/api/updateFriendlyName", (subscriber, values, context) =>
            {
                var name = values["friendlyName"]?.Trim();
                var number = values["banOrServiceNumber"];
                if (string.IsNullOrEmpty(name))
                    return Reply.Refused("name-001", "Name missing", "Please give a name.");
                if (values["type"] == "banNumber" && subscriber.Accounts.FirstOrDefault(a => a.BanNumber == number) is Account account)
                    account.FriendlyName = name;
                else if (values["type"] == "serviceNumber" && ServerState.Owned(subscriber, s => s.ServiceNumber == number).Service is Service service)
                    service.FriendlyName = name;
                else
                    return Reply.Refused("name-002", "Not yours", "This number is not linked to your profile.");
                return Reply.Ok();
            });

            Api.Protected(app, state, "/eportal/eBilling/api/getBillingUsageHistorySummary", (subscriber, values, context) =>
                UsageSummary(state, subscriber, values));
            Api.Protected(app, state, "/eportal/eBilling/api/getBillingUsageHistoryDetail", (subscriber, values, context) =>
                UsageDetail(state, subscriber, values));
        }

        // The account's monthly usage summary (one row a product, month and kind) for the six months up to billMonth:
        // voice in seconds (CALL_DURATION), data in MB (USAGE_MB), SMSs (TOTAL).
        private static IResult UsageSummary(ServerState state, Subscriber subscriber, RequestValues values)
        {
            var account = subscriber.Accounts.FirstOrDefault(a => a.BanNumber == values["accountNumber"]);
            if (account == null || !DateTime.TryParseExact(values["billMonth"], "dd/MMM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var billMonth))
                return Reply.Refused("usage-001", "Usage unknown", "We could not find the usage of this account.");
            var rows = new List<object>();
            var report = 0;
            foreach (var service in account.Services.Where(s => string.IsNullOrEmpty(values["msisdn"]) || s.ServiceNumber == values["msisdn"]))
            {
                for (var month = billMonth; month > billMonth.AddMonths(-6); month = month.AddMonths(-1))
                {
                    var used = MonthOf(state, service, month);
                    if (used == null)
                        continue;
                    rows.Add(SummaryRow(++report, account, subscriber, service, month, "VOICE", (used.VoiceMinutes * 60).ToString(CultureInfo.InvariantCulture), "-", "-"));
                    rows.Add(SummaryRow(++report, account, subscriber, service, month, "DATA", "-", ((int)used.DataMB).ToString(CultureInfo.InvariantCulture), "-"));
                    rows.Add(SummaryRow(++report, account, subscriber, service, month, "SMS", "-", "-", used.Sms.ToString(CultureInfo.InvariantCulture)));
                }
            }
            return Reply.Ok(new { resultRow = rows });
        }

        private static object SummaryRow(int report, Account account, Subscriber subscriber, Service service, DateTime month, string eventType, string seconds, string megabytes, string total)
        {
            var columns = new Dictionary<string, string>
            {
                ["BILL_MONTH"] = month.ToString("yyyy-MM-dd"),
                ["REPORT_NO"] = report.ToString(CultureInfo.InvariantCulture),
                ["BA_NO"] = account.BanNumber,
                ["CUSTOMER_ID"] = subscriber.CrmCustomerId,
                ["START_DATE_TIME"] = month.ToString("yyyy-MM-dd"),
                ["PRODUCT"] = service.ProductName,
                ["ORIGINATING_MSISDN"] = service.ServiceNumber,
                ["DESTINATION_MSISDN"] = "-",
                ["CALL_DURATION"] = seconds,
                ["USAGE_MB"] = megabytes,
                ["EVENT_TYPE"] = eventType,
                ["DURATION"] = seconds,
                ["CHARGE_AMT"] = "-",
                ["TOTAL"] = total
            };
            return new { column = columns.Select(c => new { columnName = c.Key, columnValue = c.Value }).ToList() };
        }

        // A product's usage records between two dates, one a kind and month: voice (its charged duration in seconds is
        // the record's cost), gprs (MB) and sms.
        private static IResult UsageDetail(ServerState state, Subscriber subscriber, RequestValues values)
        {
            var (_, service) = ServerState.Owned(subscriber, s => s.ServiceNumber == values["serviceid"]);
            if (service == null || !DateTime.TryParse(values["startdate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)
                || !DateTime.TryParse(values["enddate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var to))
                return Reply.Refused("usage-002", "Usage unknown", "We could not find the usage of this product.");
            var records = new List<object>();
            for (var month = StartOfMonth(); month.AddMonths(1) > from; month = month.AddMonths(-1))
            {
                var used = MonthOf(state, service, month);
                if (used == null)
                    break;
                var at = month == StartOfMonth() ? DateTime.Today : month.AddMonths(1).AddDays(-1);
                if (at > to)
                    continue;
                records.Add(new { usageDateTime = at, chargeType = "voice", cost = (double)used.VoiceMinutes * 60, usageAmount = (double)used.VoiceMinutes * 60 });
                records.Add(new { usageDateTime = at, chargeType = "gprs", cost = 0.0, usageAmount = (double)used.DataMB });
                records.Add(new { usageDateTime = at, chargeType = "sms", cost = 0.0, usageAmount = (double)used.Sms });
            }
            return Reply.Ok(new { billingUsage = new { usageHistoryDetails = records } });
        }

        // What the product used in a month: this month's use, or its history's entry; null before its history.
        private static MonthUsage MonthOf(ServerState state, Service service, DateTime month)
        {
            var usage = state.UsageOf(service.ServiceNumber);
            var monthsAgo = (StartOfMonth().Year - month.Year) * 12 + StartOfMonth().Month - month.Month;
            if (monthsAgo == 0)
                return new MonthUsage { DataMB = usage.DataUsedMB, Sms = usage.SmsUsed, VoiceMinutes = usage.VoiceUsedMinutes };
            return monthsAgo > 0 && monthsAgo <= usage.History.Count ? usage.History[monthsAgo - 1] : null;
        }

        // The public and the protected twin of an onnet service that answers for one number (the request's msisdn).
        private static void MapOnnet(WebApplication app, ServerState state, string name, Func<Service, RequestValues, IResult> handler)
        {
            Api.Public(app, state, "/onnet/public/api/" + name, (values, context) =>
            {
                var msisdn = values["msisdn"];
                var service = string.IsNullOrEmpty(msisdn) || msisdn != state.Data.Network.OnnetMsisdn ? null : state.AnyService(msisdn).Service;
                return service == null ? NotYours() : handler(service, values);
            });
            Api.Protected(app, state, "/onnet/protected/api/" + name, (subscriber, values, context) =>
            {
                var (_, service) = ServerState.Owned(subscriber, s => s.ServiceNumber == values["msisdn"]);
                return service == null ? NotYours() : handler(service, values);
            });
        }

        private static IResult NotYours() =>
            Reply.Refused("onnet-005", "Number unknown", "This number is not linked to your profile.");

        private static object Product(ServerState state, Account account, Service service)
        {
            var usage = state.UsageOf(service.ServiceNumber);
            var attributes = new List<object>();
            if (DateTime.TryParse(usage.ContractStart, CultureInfo.InvariantCulture, DateTimeStyles.None, out var start))
            {
                attributes.Add(Attribute(1, "RLC_Commitment Period Start Date", start.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + ".0", "Contract start"));
                attributes.Add(Attribute(2, "RLC_Commitment Period End Date", start.AddMonths(usage.ContractMonths).ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + ".0", "Contract end"));
            }
            if (!string.IsNullOrEmpty(usage.AccessUserName))
                attributes.Add(Attribute(3, "Access_User_Name", usage.AccessUserName, "Access user name"));
            if (state.Data.ManagedLines.TryGetValue(service.ServiceNumber, out var line) && line.Roaming != null)
                attributes.Add(Attribute(4, "Roaming_Options", line.Roaming, "International roaming"));
            return new
            {
                id = long.Parse(new string(service.ServiceNumber.Where(char.IsDigit).ToArray()), CultureInfo.InvariantCulture),
                assignedProductID = service.ServiceId,
                catalogueID = service.ProductId,
                catalogueCode = service.ProductId,
                catalogueName = service.ProductName,
                productVersionID = (string)null,
                serviceID = service.ServiceNumber,
                serviceType = service.ProductTypeIndicator,
                entityType = "Product",
                subEntityType = service.PlanType,
                offer = service.Offer,
                endDate = start == default ? null : start.AddMonths(usage.ContractMonths).ToString("yyyy-MM-dd"),
                state = service.Status,
                status = service.Status,
                sourceSystem = account.Source,
                domainIndicator = account.DomainIndicator,
                flexibleAttributes = attributes
            };
        }

        private static object Attribute(long id, string name, string value, string friendlyName) =>
            new Dictionary<string, object> { ["id"] = id, ["name"] = name, ["Value"] = value, ["FriendlyName"] = friendlyName, ["Category"] = "Contract" };

        // The product's allowances this month: data (bytes), voice (minutes) and SMSs, each with what remains and what was used.
        private static List<object> FreeResources(ServerState state, Service service)
        {
            var usage = state.UsageOf(service.ServiceNumber);
            var resources = new List<object>();
            void Add(string kind, string type, string typeName, string measure, decimal remaining, decimal used)
            {
                if (remaining <= 0 && used <= 0)
                    return;
                resources.Add(new
                {
                    info = typeName,
                    service = kind,
                    subscriberFreeResource = new
                    {
                        endBillCycle = EndOfMonth().ToString("r", CultureInfo.InvariantCulture),
                        measure,
                        service = kind,
                        startBillCycle = StartOfMonth().ToString("r", CultureInfo.InvariantCulture),
                        totalAmount = remaining.ToString(CultureInfo.InvariantCulture),
                        totalAmountAndMeasure = remaining.ToString(CultureInfo.InvariantCulture) + " " + measure,
                        type,
                        typeName,
                        usedAmount = used.ToString(CultureInfo.InvariantCulture),
                        usedAmountAndMeasure = used.ToString(CultureInfo.InvariantCulture) + " " + measure
                    }
                });
            }
            Add("GPRS", "5022", "Data bundle", "BYTES", service.Balances.DataMB * BytesInMB, usage.DataUsedMB * BytesInMB);
            Add("VOICE/VIDEO", "5001", "Anytime minutes", "MINUTES", service.Balances.VoiceMinutes, usage.VoiceUsedMinutes);
            Add("SMS/MMS", "5010", "SMS bundle", "SMS", service.Balances.Sms, usage.SmsUsed);
            return resources;
        }

        private static DateTime StartOfMonth() => new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        private static DateTime EndOfMonth() => StartOfMonth().AddMonths(1).AddSeconds(-1);
    }
}
