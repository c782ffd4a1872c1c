// Stand-in for the Prirodex backend's Command Centre and top-up services: a product's feasibility matrix and eligible
// bundles (onnet feasibilityMatrix, getEligibleBundles) and an ISP account's recharge eligibility (eportal
// getISPRechargeEligibility) for the Command Centre; buying a bundle with airtime (purchaseBundle); vouchers
// (redeemVoucher); airtime transfers with the donor's OTP, or at once on-net (initiateTransferAirtime,
// completeTransferAirtime, transferAirtime); data transfers (queryTransferableResources, transferData); airtime and
// data advances (getEmergencyTopUpEligibility, purchaseAirtimeAdvance, getAirtimeAdvanceHistory).
// Logged in (protected paths) a number must be one of the user's products; logged out (public paths) it must be the
// number the phone is on-net as.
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

                // Buys an eligible bundle with the product's airtime: the price comes off the airtime and the bundle's
                // data, SMSs and minutes are added to the product's allowances.
                OnNumber(app, state, access, "purchaseBundle", (service, values) =>
                {
                    var offer = EligibleBundles(state, service).SelectMany(c => c.Bundles.Concat(c.Groups.SelectMany(g => g.Bundles)))
                        .FirstOrDefault(b => b.HuaweiRef == values["huaweiRef"]);
                    if (offer == null)
                        return Reply.Refused("bundle-001", "Bundle unknown", "This bundle is not available for your number.");
                    if (service.Balances.Airtime < offer.Price)
                        return Reply.Refused("bundle-002", "Not enough airtime", "You do not have enough airtime to buy the " + offer.ProductName + " bundle. Your airtime balance is " + Rand(service.Balances.Airtime) + ".");

                    service.Balances.Airtime -= offer.Price;
                    service.Balances.DataMB += offer.DataMB;
                    service.Balances.Sms += offer.Sms;
                    service.Balances.VoiceMinutes += offer.VoiceMinutes;
                    Console.WriteLine($"Bundle {offer.HuaweiRef} bought for {service.ServiceNumber}: airtime {Rand(service.Balances.Airtime)}, data {service.Balances.DataMB} MB");
                    return Reply.Ok(new { isImmediatelyAvailable = true }, "Your " + offer.ProductName + " bundle is ready to use.");
                });
            }

            // Loads a voucher onto any Prirodex number: its airtime or data is added; each PIN works once.
            Api.Public(app, state, "/onnet/public/api/redeemVoucher", (values, context) =>
            {
                var service = FindService(state, values["msisdn"]?.Replace(" ", ""));
                if (service == null)
                    return Reply.Refused("voucher-001", "Number unknown", "This is not a Prirodex number.");
                var voucher = state.Data.Vouchers.FirstOrDefault(v => v.Pin == values["voucher"]?.Replace(" ", ""));
                if (voucher == null)
                    return Reply.Refused("voucher-002", "Voucher unknown", "This voucher PIN is not valid. Please check it and try again.");
                if (voucher.RedeemedBy != null)
                    return Reply.Refused("voucher-003", "Voucher used", "This voucher has already been redeemed.");

                voucher.RedeemedBy = service.ServiceNumber;
                service.Balances.Airtime += voucher.Airtime;
                service.Balances.DataMB += voucher.DataMB;
                Console.WriteLine($"Voucher {voucher.Pin} redeemed for {service.ServiceNumber}: airtime {Rand(service.Balances.Airtime)}, data {service.Balances.DataMB} MB");
                return Reply.Ok(null, voucher.Airtime > 0 ? Rand(voucher.Airtime) + " airtime was loaded on " + service.ServiceNumber + "." : voucher.DataMB + " MB data was loaded on " + service.ServiceNumber + ".");
            });

            // Airtime transfer, logged in: the donor (one of the user's numbers) asks to give an amount of its
            // airtime to another Prirodex number; an OTP goes to the donor, and the transfer is made when it comes back.
            Api.Protected(app, state, "/onnet/protected/api/initiateTransferAirtime", (subscriber, values, context) =>
            {
                var donor = subscriber.Accounts.SelectMany(a => a.Services).FirstOrDefault(s => s.ServiceNumber == values["donor"]);
                if (donor == null)
                    return NotYours();
                var refusal = CheckAirtimeTransfer(state, donor, values, out var recipient, out var amount);
                if (refusal != null)
                    return refusal;

                state.PendingAirtimeTransfers[subscriber.Username] = new AirtimeTransfer { Donor = donor, Recipient = recipient, Amount = amount };
                state.SendOtp("transferairtime", subscriber.Username, donor.ServiceNumber);
                return Reply.Ok(new { sendOTP = "success" }, "We have sent a one-time PIN to " + Api.Masked(donor.ServiceNumber) + ".");
            });

            Api.Protected(app, state, "/onnet/protected/api/completeTransferAirtime", (subscriber, values, context) =>
            {
                if (!state.PendingAirtimeTransfers.TryGetValue(subscriber.Username, out var transfer))
                    return Reply.Refused("transfer-005", "No transfer", "There is no airtime transfer waiting for a one-time PIN.");
                var error = state.CheckOtp("transferairtime", subscriber.Username, values["otp"], true);
                if (error != null)
                {
                    if (error != "otp_wrong")
                        state.PendingAirtimeTransfers.Remove(subscriber.Username);
                    return Reply.Refused(error, "Transfer failed", error == "otp_wrong" ? "The one-time PIN is not correct." : "The one-time PIN has expired. Please start the transfer again.");
                }
                state.PendingAirtimeTransfers.Remove(subscriber.Username);
                return MoveAirtime(transfer.Donor, transfer.Recipient, transfer.Amount);
            });

            // On-net without login the phone's own number gives the airtime at once.
            Api.Public(app, state, "/onnet/public/api/transferAirtime", (values, context) =>
            {
                var donor = values["donor"] == state.Data.Network.OnnetMsisdn ? FindService(state, values["donor"]) : null;
                if (donor == null)
                    return NotYours();
                var refusal = CheckAirtimeTransfer(state, donor, values, out var recipient, out var amount);
                return refusal ?? MoveAirtime(donor, recipient, amount);
            });

            // Data transfer: what the donor can give the recipient (each kind of allowance it has, with the
            // amounts it has enough for), and the transfer itself, which moves the amount from one number to the other.
            Api.Protected(app, state, "/onnet/protected/api/queryTransferableResources", (subscriber, values, context) =>
            {
                var donor = subscriber.Accounts.SelectMany(a => a.Services).FirstOrDefault(s => s.ServiceNumber == values["donor"]);
                if (donor == null)
                    return NotYours();
                var recipient = FindService(state, values["recipient"]?.Replace(" ", ""));
                if (recipient == null || recipient == donor || recipient.ProductTypeIndicator != "M")
                    return Reply.Refused("transfer-001", "Recipient unknown", "Data can only be transferred to another Prirodex mobile number.");

                var resources = state.Data.TransferableResources.Where(r => Left(donor, r) > 0).ToList();
                return Reply.Ok(new
                {
                    resourceList = resources.Select(r => new { unitsType = r.UnitsType, unitsTypeName = r.Name, unitsLeftAmount = Left(donor, r).ToString(System.Globalization.CultureInfo.InvariantCulture) }).ToList(),
                    demoninationList = resources.Select(r => new
                    {
                        productName = r.Name,
                        denominations = r.Denominations.Where(d => d <= Left(donor, r)).Select(d => new { desc = d + " " + r.Unit, amount = d.ToString() }).ToList()
                    }).ToList()
                });
            });

            Api.Protected(app, state, "/onnet/protected/api/transferData", (subscriber, values, context) =>
            {
                var donor = subscriber.Accounts.SelectMany(a => a.Services).FirstOrDefault(s => s.ServiceNumber == values["donor"]);
                if (donor == null)
                    return NotYours();
                var recipient = FindService(state, values["recipient"]?.Replace(" ", ""));
                var resource = state.Data.TransferableResources.FirstOrDefault(r => r.UnitsType == values["resource"]);
                int.TryParse(values["denomination"], out var amount);
                if (recipient == null || recipient == donor || recipient.ProductTypeIndicator != "M")
                    return Reply.Refused("transfer-001", "Recipient unknown", "Data can only be transferred to another Prirodex mobile number.");
                if (resource == null || !resource.Denominations.Contains(amount))
                    return Reply.Refused("transfer-004", "Amount", "Please choose what to transfer and how much.");
                if (amount > Left(donor, resource))
                    return Reply.Refused("transfer-003", "Not enough " + resource.Name, "You do not have " + amount + " " + resource.Unit + " to transfer.");

                if (resource.Balance == "sms")
                {
                    donor.Balances.Sms -= amount;
                    recipient.Balances.Sms += amount;
                }
                else
                {
                    donor.Balances.DataMB -= amount;
                    recipient.Balances.DataMB += amount;
                }
                Console.WriteLine($"{resource.Name} {amount} {resource.Unit} moved from {donor.ServiceNumber} ({Left(donor, resource)}) to {recipient.ServiceNumber} ({Left(recipient, resource)})");
                return Reply.Ok(new { }, amount + " " + resource.Unit + " was transferred to " + recipient.ServiceNumber + ".");
            });

            // Airtime and data advances: a prepaid number that owes nothing may take one; it is added at once
            // and owed with its fee; the history lists each with what is still owed.
            OnNumber(app, state, "protected", "getEmergencyTopUpEligibility", (service, values) =>
            {
                var offers = state.Data.AdvanceOffers;
                if (!offers.PlanTypes.Contains(service.PlanType) || service.Status != "Active")
                    return Reply.Refused("advance-001", "Not eligible", "This number cannot take an advance.");
                var owed = Owed(service);
                if (owed > 0)
                    return Reply.Refused("advance-002", "Not eligible", "You still owe " + Rand(owed) + " on an earlier advance. Top up to pay it back before you take another.");

                object Eligible(List<AdvanceOffer> list) => new
                {
                    eligiblePurchase = list.Select(o => new { bundleName = o.BundleName, bundleSize = o.BundleSize, period = o.Period, amount = o.Amount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) }).ToList()
                };
                return Reply.Ok(new
                {
                    msisdn = service.ServiceNumber,
                    rechargeType = values["rechargeType"],
                    airtime = Eligible(offers.Airtime),
                    data = Eligible(offers.Data),
                    product = Eligible(new List<AdvanceOffer>())
                });
            });

            OnNumber(app, state, "protected", "purchaseAirtimeAdvance", (service, values) =>
            {
                var offers = state.Data.AdvanceOffers;
                if (!offers.PlanTypes.Contains(service.PlanType) || Owed(service) > 0)
                    return Reply.Refused("advance-002", "Not eligible", "This number cannot take an advance now.");
                var isAirtime = values["airtimeIndicator"] == "1";
                var offer = isAirtime
                    ? offers.Airtime.FirstOrDefault(o => o.Amount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) == values["loanAmount"])
                    : offers.Data.FirstOrDefault(o => o.BundleName == values["nameOfPurchase"]);
                if (offer == null)
                    return Reply.Refused("advance-003", "Advance unknown", "This advance is not available.");

                var loan = new AdvanceLoan
                {
                    TransactionId = "ADV" + (100000 + state.Data.Subscribers.SelectMany(s => s.Accounts).SelectMany(a => a.Services).Sum(s => s.Advances.Count) + 1),
                    Type = isAirtime ? 1 : 2,
                    Date = DateTime.Now,
                    Amount = offer.Amount,
                    Fee = Math.Round(offer.Amount * offers.FeePercent / 100, 2)
                };
                service.Advances.Add(loan);
                if (isAirtime)
                    service.Balances.Airtime += offer.Amount;
                else
                    service.Balances.DataMB += offer.DataMB;
                Console.WriteLine($"Advance {loan.TransactionId} for {service.ServiceNumber}: {(isAirtime ? Rand(offer.Amount) + " airtime" : offer.BundleSize + " data")}, owed {Rand(Owed(service))}");
                return Reply.Ok(new { loanTransactionID = loan.TransactionId }, "Your advance was added. " + Rand(loan.Amount + loan.Fee) + " will be taken from your next top-up.");
            });

            OnNumber(app, state, "protected", "getAirtimeAdvanceHistory", (service, values) =>
            {
                var from = DateTime.TryParse(values["startDate"], out var start) ? start.Date : DateTime.MinValue;
                var until = DateTime.TryParse(values["endDate"], out var end) ? end.Date.AddDays(1) : DateTime.MaxValue;
                var loans = service.Advances.Where(l => l.Date >= from && l.Date < until).ToList();
                return Reply.Ok(new
                {
                    msisdn = service.ServiceNumber,
                    blacklistStatus = 0,
                    outstandingAmount = Owed(service),
                    totalRemainingAmount = Owed(service),
                    loans = loans.Count == 0 ? null : loans.Select(l => new
                    {
                        loanTransactionID = l.TransactionId,
                        loanType = l.Type,
                        initialLoanAmount = l.Amount,
                        loanTransactionDate = l.Date,
                        loanHandlingFee = l.Fee,
                        repaymentAmount = l.Amount + l.Fee,
                        totalRepaymentAmount = l.Amount + l.Fee,
                        loanStatus = l.Paid >= l.Amount + l.Fee ? 1 : 0,
                        paidAmount = l.Paid,
                        remainingAmount = l.Amount + l.Fee - l.Paid
                    }).ToList()
                });
            });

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
        public static void OnNumber(WebApplication app, ServerState state, string access, string name, Func<Service, RequestValues, IResult> handler)
        {
            var path = "/onnet/" + access + "/api/" + name;
            if (access == "public")
            {
                Api.Public(app, state, path, (values, context) =>
                {
                    var service = values["msisdn"] == state.Data.Network.OnnetMsisdn ? FindService(state, values["msisdn"]) : null;
                    return service == null ? NotYours() : handler(service, values);
                });
            }
            else
            {
                Api.Protected(app, state, path, (subscriber, values, context) =>
                {
                    var service = subscriber.Accounts.SelectMany(a => a.Services).FirstOrDefault(s => s.ServiceNumber == values["msisdn"]);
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

        private static IResult CheckAirtimeTransfer(ServerState state, Service donor, RequestValues values, out Service recipient, out decimal amount)
        {
            recipient = FindService(state, values["recipient"]?.Replace(" ", ""));
            decimal.TryParse(values["amount"], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out amount);
            if (recipient == null || recipient == donor || recipient.ProductTypeIndicator != "M")
                return Reply.Refused("transfer-001", "Recipient unknown", "Airtime can only be transferred to another Prirodex mobile number.");
            if (amount <= 0)
                return Reply.Refused("transfer-002", "Amount", "Please choose an amount to transfer.");
            if (amount > donor.Balances.Airtime)
                return Reply.Refused("transfer-003", "Not enough airtime", "You cannot transfer " + Rand(amount) + ": your airtime balance is " + Rand(donor.Balances.Airtime) + ".");
            return null;
        }

        private static IResult MoveAirtime(Service donor, Service recipient, decimal amount)
        {
            if (amount > donor.Balances.Airtime)
                return Reply.Refused("transfer-003", "Not enough airtime", "You cannot transfer " + Rand(amount) + ": your airtime balance is " + Rand(donor.Balances.Airtime) + ".", new { transferAirtime = false });
            donor.Balances.Airtime -= amount;
            recipient.Balances.Airtime += amount;
            Console.WriteLine($"Airtime {Rand(amount)} moved from {donor.ServiceNumber} ({Rand(donor.Balances.Airtime)}) to {recipient.ServiceNumber} ({Rand(recipient.Balances.Airtime)})");
            return Reply.Ok(new { transferAirtime = true }, Rand(amount) + " airtime was transferred to " + recipient.ServiceNumber + ".");
        }

        private static decimal Owed(Service service) => service.Advances.Sum(l => l.Amount + l.Fee - l.Paid);

        private static decimal Left(Service service, TransferableResource resource) =>
            resource.Balance == "sms" ? service.Balances.Sms : service.Balances.DataMB;

        public static string Rand(decimal amount) => "R" + amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);

        private static object Offer(BundleOffer b, int rank) => new
        {
            productName = b.ProductName,
            huaweiRef = b.HuaweiRef,
            type = b.Type,
            rank = rank + 1,
            price = b.Price,
            priceFormatted = Rand(b.Price)
        };
    }
}
