// Stand-in for the Prirodex backend's Command Centre services (job J20): the feasibility matrix of a product (onnet
// feasibilityMatrix), the bundles it may buy (onnet getEligibleBundles) and an ISP account's recharge eligibility
// (eportal getISPRechargeEligibility). Logged in (protected paths) a number must be one of the user's products;
// logged out (public paths) it must be the number the phone is on-net as.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class CommandCentreEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            foreach (var access in new[] { "public", "protected" })
            {
                OnNumber(app, state, access, "feasibilityMatrix", (service, values) =>
                {
                    var options = state.Data.Feasibility.TryGetValue(service.ProductTypeIndicator + ":" + service.PlanType, out var enabled)
                        ? enabled.Where(o => o != "commandcenter_mobiletopup" || EligibleBundles(state, service).Any()).ToList()
                        : new List<string>();
                    return Reply.Ok(new { numberOfEnabledOptions = options.Count, enabledOptions = options });
                });

                // The eligible bundles as the app's tree: one root whose children are the kinds of bundle, each with
                // its groups of bundles (hasProducts false) or its bundles (hasProducts true).
                OnNumber(app, state, access, "getEligibleBundles", (service, values) =>
                {
                    var kinds = EligibleBundles(state, service).Select((c, i) => new
                    {
                        description = c.Description,
                        name = c.Name,
                        moreInfotext = c.MoreInfoText,
                        iconURLs = new List<string>(),
                        topToBottomLevel = 1,
                        leftToRightOrder = i + 1,
                        hasProducts = c.Groups.Count == 0,
                        numberOfBundlesRecursive = c.Bundles.Count + c.Groups.Sum(g => g.Bundles.Count),
                        nodeChildren = c.Groups.Count == 0 ? (object)c.Bundles.Select(Offer).ToList()
                            : c.Groups.Select((g, j) => new
                            {
                                description = g.Name,
                                name = g.Name,
                                topToBottomLevel = 2,
                                leftToRightOrder = j + 1,
                                hasProducts = true,
                                numberOfBundlesRecursive = g.Bundles.Count,
                                nodeChildren = g.Bundles.Select(Offer).ToList()
                            }).ToList()
                    }).ToList();
                    return Reply.Ok(new[]
                    {
                        new { description = "Eligible bundles", name = service.ServiceNumber, hasProducts = false, numberOfBundlesRecursive = kinds.Sum(k => k.numberOfBundlesRecursive), nodeChildren = kinds }
                    });
                });
            }

            // An ISP account may buy top-up data while it is active; the bundles are valid from today.
            Api.Protected(app, state, "/eportal/eBilling/api/getISPRechargeEligibility", (subscriber, values, context) =>
            {
                var service = subscriber.Accounts.SelectMany(a => a.Services)
                    .FirstOrDefault(s => !string.IsNullOrEmpty(s.IspAccessUserName) && string.Equals(s.IspAccessUserName, values["ispAccessUserName"], StringComparison.OrdinalIgnoreCase));
                if (service == null)
                    return Reply.Refused("isp-001", "Account unknown", "We could not find this ISP account on your profile.");

                var eligible = service.Status == "Active";
                var today = DateTime.Today;
                return Reply.Ok(new
                {
                    rechargeEligibility = new
                    {
                        eligibleForRecharge = eligible,
                        category = service.Offer,
                        bundles = !eligible ? new object[0] : state.Data.IspBundles.Select(t => (object)new
                        {
                            bundleType = t.BundleType,
                            bundle = t.Bundles.Select(b => new
                            {
                                code = b.Code,
                                description = b.Description,
                                volume = b.Volume,
                                priceInCents = b.PriceInCents,
                                validityStartDate = today.AddDays(-1),
                                validityEndDate = today.AddDays(b.ValidDays)
                            }).ToList()
                        }).ToArray()
                    }
                });
            });
        }

        // Maps an onnet Command Centre path (public or protected) whose request names a number: the handler gets that
        // number's product.
        public static void OnNumber(WebApplication app, ServerState state, string access, string name, Func<Service, RequestValues, IResult> handler, string numberKey = "msisdn")
        {
            var path = "/onnet/" + access + "/api/" + name;
            if (access == "public")
            {
                Api.Public(app, state, path, (values, context) =>
                {
                    var service = values[numberKey] == state.Data.Network.OnnetMsisdn ? FindService(state, values[numberKey]) : null;
                    return service == null ? NotYours() : handler(service, values);
                });
            }
            else
            {
                Api.Protected(app, state, path, (subscriber, values, context) =>
                {
                    var service = subscriber.Accounts.SelectMany(a => a.Services).FirstOrDefault(s => s.ServiceNumber == values[numberKey]);
                    return service == null ? NotYours() : handler(service, values);
                });
            }
        }

        public static Service FindService(ServerState state, string number) =>
            string.IsNullOrEmpty(number) ? null
                : state.Data.Subscribers.SelectMany(s => s.Accounts).SelectMany(a => a.Services).FirstOrDefault(s => s.ServiceNumber == number);

        public static IResult NotYours() =>
            Reply.Refused("cc-001", "Number unknown", "This number is not linked to your profile.");

        public static IEnumerable<BundleCategory> EligibleBundles(ServerState state, Service service) =>
            service.Status != "Active" ? Enumerable.Empty<BundleCategory>()
                : state.Data.BundleCatalogue.Where(c => c.ProductTypes.Contains(service.ProductTypeIndicator) && c.PlanTypes.Contains(service.PlanType));

        private static object Offer(BundleOffer b, int rank) => new
        {
            productName = b.ProductName,
            huaweiRef = b.HuaweiRef,
            type = b.Type,
            rank = rank + 1,
            price = b.Price,
            priceFormatted = "R" + b.Price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
        };
    }
}
