// Stand-in for the Prirodex backend's fault management (jaguar public api): whether a line may have a fault
// logged (entitlement), the outages affecting it, its line tests and their results, the symptoms of its kind of
// product, the system it is billed on, and logging the fault ticket. Every reply is worked out from the line's
// account, service and state in the data and from the tests kept; a fault ticket is kept as a case of the line's
// owner (so tracking lists it) and its SMS goes to the console.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class IssueEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            Api.Public(app, state, "/jaguar/public/api/getServiceEntitlement", (values, context) =>
            {
                var line = state.FaultLine(values["affectedentityid"]);
                if (line == null)
                    return UnknownNumber(values["affectedentityid"]);
                var (account, service) = line.Value;
                var why = NotEntitledBecause(state, account, service);
                return Reply.Ok(new
                {
                    serviceEntitlement = new
                    {
                        entitlementDetail = new
                        {
                            entitlementDetailRecord = new[]
                            {
                                new { entitlementType = "Account", entitlementStatus = why == null ? "Entitled" : "NotEntitled", description = why ?? "The account is in good standing." }
                            }
                        },
                        entitlementSummary = new
                        {
                            entitlementDescription = why ?? "A fault can be logged on this service.",
                            serviceDecription = ServiceDescription(service),
                            entitlementStatus = why == null ? "Entitled" : "NotEntitled"
                        }
                    }
                });
            });

            Api.Public(app, state, "/jaguar/public/api/getServiceDegradationStatus", (values, context) =>
            {
                var line = state.FaultLine(values["keyvalue"]);
                if (line == null)
                    return UnknownNumber(values["keyvalue"]);
                var outages = OutagesOf(state, line.Value.Service.ServiceNumber);
                return Reply.Ok(new
                {
                    serviceDegradationStatus = new
                    {
                        degradationDetail = new
                        {
                            DegradationDetailRecord = outages.Select(o => new
                            {
                                faultType = o.FaultType,
                                faultDescription = o.Description,
                                faultCode = o.FaultCode,
                                referenceNumber = o.Reference,
                                additionalInfo = o.Area,
                                faultRegistrationDate = o.Registered.ToString("s"),
                                estimatedTimeToRepair = o.EstimatedRepair.ToString("s")
                            }).ToList()
                        },
                        degradationSummary = new
                        {
                            degradationDescription = outages.Count == 0 ? "No known problems" : string.Join("; ", outages.Select(o => o.Description)),
                            maxEstimatedTimeToRepair = outages.Count == 0 ? "" : outages.Max(o => o.EstimatedRepair).ToString("s"),
                            keyDescription = line.Value.Service.ServiceNumber,
                            degradationStatus = outages.Count == 0 ? "Normal" : "Degraded"
                        }
                    }
                });
            });

            Api.Public(app, state, "/jaguar/public/api/getAvailableEntityTests", (values, context) =>
            {
                var line = state.FaultLine(values["entityid"]);
                if (line == null)
                    return UnknownNumber(values["entityid"]);
                return Reply.Ok(new
                {
                    availableEntityTests = TestsOf(state, line.Value.Service).Select(t => new
                    {
                        testType = t.TestType,
                        testSummary = t.TestSummary,
                        timeToLive = 3600,
                        executionTime = t.ExecutionTime,
                        available = "Y",
                        testDescription = t.TestDescription
                    }).ToList()
                });
            });

            Api.Public(app, state, "/jaguar/public/api/createEntityTest", (values, context) =>
            {
                var line = state.FaultLine(values["entityid"]);
                if (line == null)
                    return UnknownNumber(values["entityid"]);
                var kind = TestsOf(state, line.Value.Service).FirstOrDefault(t => t.TestType == values["testtype"]);
                if (kind == null)
                    return Reply.Refused("fault-003", "Test unknown", "This test is not available for " + line.Value.Service.ServiceNumber + ".");
                var run = new LineTestRun
                {
                    TestRequestId = "TR-" + (100001 + state.LineTestRuns.Count),
                    ServiceNumber = line.Value.Service.ServiceNumber,
                    TestType = kind.TestType,
                    Started = DateTime.Now
                };
                state.LineTestRuns.Add(run);
                return Reply.Ok(new { serviceAffectingInd = "N", interactionStatus = "InProgress", testRequestID = run.TestRequestId });
            });

            Api.Public(app, state, "/jaguar/public/api/getEntityPreviousTestResults", (values, context) =>
            {
                var line = state.FaultLine(values["entityID"]);
                if (line == null)
                    return UnknownNumber(values["entityID"]);
                var service = line.Value.Service;
                return Reply.Ok(new
                {
                    entityPreviousTestResults = TestsOf(state, service).Select(kind => new
                    {
                        testType = kind.TestType,
                        testSummary = kind.TestSummary,
                        serviceAffectingInd = "N",
                        timeToLive = 3600,
                        executionTime = kind.ExecutionTime,
                        available = "Y",
                        testDescription = kind.TestDescription,
                        cachedResults = state.LineTestRuns.Where(r => r.ServiceNumber == service.ServiceNumber && r.TestType == kind.TestType)
                            .Select(run => TestResult(state, kind, run)).ToList()
                    }).ToList()
                });
            });

            Api.Public(app, state, "/jaguar/public/api/getLogAFaultSymptoms", (values, context) =>
            {
                var product = values["product"] ?? "";
                state.Data.FaultSymptoms.TryGetValue(product, out var symptoms);
                return Reply.Ok(new
                {
                    symptoms = new
                    {
                        symptomMappingList = (symptoms ?? new List<FaultSymptom>()).Select(s => new
                        {
                            id = s.Id,
                            systemName = values["system"],
                            productEntityRef = product,
                            productFriendly = product,
                            attribute1 = s.Attribute1,
                            attribute2 = s.Attribute2,
                            attribute3 = s.Attribute3,
                            type1 = s.Type1,
                            type2 = s.Type2,
                            type3 = s.Type3
                        }).ToList()
                    }
                });
            });

            Api.Public(app, state, "/jaguar/public/api/getBusinessEntityMigrationStatus", (values, context) =>
            {
                var line = state.FaultLine(values["serviceid"]);
                if (line == null)
                    return UnknownNumber(values["serviceid"]);
                var (account, service) = line.Value;
                var owner = state.Data.Subscribers.First(s => s.Accounts.Contains(account));
                return Reply.Ok(new
                {
                    businessEntityMigrationStatus = new
                    {
                        bSSStack = account.Source,
                        rolloutSummary = new
                        {
                            contactId = owner.CrmContactId,
                            customerId = owner.CrmCustomerId,
                            customer = account.BanName,
                            billingAccount = account.BanNumber,
                            financialAccount = account.CrmFinancialAccountId,
                            product = new
                            {
                                assignedProductID = service.ServiceId,
                                catalogueID = service.ProductId,
                                catalogueName = service.ProductName,
                                serviceID = service.ServiceNumber,
                                serviceType = ServiceDescription(service),
                                status = service.Status,
                                sourceSystem = account.Source
                            }
                        }
                    }
                });
            });

            Api.Public(app, state, "/jaguar/public/api/createTicketInteraction", (values, context) =>
            {
                var line = state.FaultLine(values["affectedentityid"]);
                if (line == null)
                    return UnknownNumber(values["affectedentityid"]);
                var (account, service) = line.Value;
                var why = NotEntitledBecause(state, account, service);
                if (why != null)
                    return Reply.Refused("fault-004", "Not entitled", why);
                if (string.IsNullOrWhiteSpace(values["mobile"]))
                    return Reply.BadRequest("A contact number is needed to log a fault.");
                var owner = state.Data.Subscribers.First(s => s.Accounts.Contains(account));
                var ticket = state.AddCase(new CaseRecord
                {
                    CaseInd = "fault",
                    CrmContactId = owner.CrmContactId,
                    Title = values["attribute2"] ?? values["symptom"],
                    Type1 = values["tickettype"],
                    Type2 = values["ticketsubtype"],
                    Type3 = values["symptom"],
                    Status = "Logged",
                    Source = "CPH",
                    ServiceNumber = service.ServiceNumber,
                    ContactNumber = values["mobile"],
                    Email = values["emailaddress"],
                    LogNotes = new List<string> { values["description"] }
                }, "FLT");
                Console.WriteLine($"SMS to {ticket.ContactNumber}: Your fault on {ticket.ServiceNumber} ({ticket.Title}) is logged with reference {ticket.CaseReference}.");
                return Reply.Ok(new
                {
                    createTicketInteraction = new
                    {
                        clientReference = values["clientreference"],
                        externalReference = ticket.CaseReference,
                        destinationReference = ticket.CaseReference
                    }
                });
            });
        }

        // Why no fault can be logged on the service (null: it can).
        private static string NotEntitledBecause(ServerState state, Account account, Service service)
        {
            if (account.Status != "Active" || service.Status != "Active")
                return "The service " + service.ServiceNumber + " is not active.";
            if (state.LineStateOf(service.ServiceNumber).BillingBarred)
                return "The service " + service.ServiceNumber + " is barred for unpaid bills.";
            return null;
        }

        // The kind of product, as the fault systems name it.
        private static string ServiceDescription(Service service) => service.ProductTypeIndicator switch
        {
            "F" => "Fixed Voice",
            "FL" => "Fixed Voice",
            "I" => "Internet",
            _ => "Mobile"
        };

        private static List<Outage> OutagesOf(ServerState state, string number)
        {
            var area = state.LineStateOf(number).Area;
            return state.Data.Outages.Where(o => area != null && o.Area == area && o.EstimatedRepair > DateTime.Now).ToList();
        }

        private static List<LineTestKind> TestsOf(ServerState state, Service service) =>
            state.Data.LineTests.TryGetValue(ServiceDescription(service), out var tests) ? tests : new List<LineTestKind>();

        // A test run's result: in progress until its execution time has passed, then read from the line's state.
        private static object TestResult(ServerState state, LineTestKind kind, LineTestRun run)
        {
            var done = DateTime.Now >= run.Started.AddSeconds(kind.ExecutionTime);
            var line = state.LineStateOf(run.ServiceNumber);
            string summary, cause;
            switch (kind.Check)
            {
                case "registration":
                    (summary, cause) = line.NetworkRegistered ? ("Your number is registered on the network.", "None") : ("Your number is not registered on the network.", "Not registered on the network");
                    break;
                case "signal":
                    (summary, cause) = line.SignalDbm >= -100 ? ($"The signal is good ({line.SignalDbm} dBm).", "None") : ($"The signal is weak ({line.SignalDbm} dBm).", "Weak coverage");
                    break;
                case "sync":
                    (summary, cause) = line.SyncState == "In sync" ? ("The line is in sync with the exchange.", "None") : ($"The line is {line.SyncState?.ToLowerInvariant() ?? "not known"} at the exchange.", "Line out of sync");
                    break;
                case "noise":
                    (summary, cause) = line.NoiseMarginDb >= 6 ? ($"The line is quiet (noise margin {line.NoiseMarginDb} dB).", "None") : ($"There is noise on the line (noise margin {line.NoiseMarginDb} dB).", "Noisy line");
                    break;
                default:
                    (summary, cause) = ("No fault found.", "None");
                    break;
            }
            var outage = OutagesOf(state, run.ServiceNumber).FirstOrDefault();
            if (outage != null && cause == "None")
                (summary, cause) = (summary + " " + outage.Description + " (" + outage.Reference + ").", "Network outage");
            return new
            {
                testRequestID = run.TestRequestId,
                testType = run.TestType,
                interactionStatus = done ? "Completed" : "InProgress",
                testSubject = new { entityID = run.ServiceNumber, entityType = "Product" },
                testRequestResult = done ? new
                {
                    testResultCode = cause == "None" ? "PASS" : "FAIL",
                    testResultSummary = summary,
                    testResultDate = run.Started.AddSeconds(kind.ExecutionTime).ToString("s"),
                    probableRootCause = cause
                } : null
            };
        }

        private static IResult UnknownNumber(string number) =>
            Reply.Refused("fault-001", "Number unknown", "We could not find the number " + number + " on our network. Please check it and try again.");
    }
}
