// Stand-in for the card payment gateway (apps.carrier.example/fascis/cc/{pb,bp,ti,air}/mad) and
// the backend applying the card payments it approves: the gateway's page is a card form for the purchase its request
// names (a bill, a bundle, an ISP or fixed-line look-alike top-up, airtime); on submit it redirects to the completion
// URL the app's payment web view matches (apps.provider.example/fascis/cc/...: success, fail; cancel from the form's
// link). Being a payment stand-in it declines every payment, unless a test's own call has set it to approve:
// POST /fascis/cc/approve with approve=true (false declines again). Only an approved payment is applied to the state:
// a bill payment joins the account's payments (the amount due goes down), airtime is added to the number's airtime, a
// bundle (or FLLA top-up) adds its allowances to the number, an ISP top-up adds its data to the ISP product.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class PaymentEndpoints
    {
        private const string Completion = "https://apps.provider.example/fascis/cc/";

        // The gateway's purchase kinds: pb a bill, bp a bundle, ti an ISP (or FLLA) top-up, air airtime.
        private static readonly string[] Kinds = { "pb", "bp", "ti", "air" };

        public static void Map(WebApplication app, ServerState state)
        {
            Api.Public(app, state, "/fascis/cc/approve", (values, context) =>
            {
                state.CardPaymentsApproved = values.Flag("approve");
                Console.WriteLine("Card gateway: payments are " + (state.CardPaymentsApproved ? "approved" : "declined") + " from now on");
                return Reply.Ok(new { approve = state.CardPaymentsApproved });
            });

            foreach (var kind in Kinds)
            {
                var page = "/fascis/cc/" + kind + "/mad";
                app.MapMethods(page, new[] { HttpMethods.Get, HttpMethods.Post }, async (HttpContext context) =>
                {
                    var values = await RequestValues.ReadAsync(context.Request);
                    lock (state.Sync)
                        return Results.Content(CardForm(kind, page, values, state), "text/html");
                });

                Api.Public(app, state, page + "/pay", (values, context) =>
                {
                    var purchase = Describe(kind, values, state);
                    var refusal = state.CardPaymentsApproved ? Apply(kind, values, state) : "declined by the card's bank";
                    Console.WriteLine("Card payment " + (refusal == null ? "approved" : "declined (" + refusal + ")") + ": " + purchase);
                    return Results.Redirect(CompletionUrl(kind, refusal == null ? "success" : "fail"));
                });
            }
        }

        // The completion URLs of a bill payment lie under its gateway page; the others beside it.
        private static string CompletionUrl(string kind, string outcome) =>
            Completion + kind + (kind == "pb" && outcome != "success" ? "/mad/fascis/cc/pb/" : "/") + outcome;

        private static string CardForm(string kind, string page, RequestValues values, ServerState state)
        {
            var purchase = new[] { "amount", "stack", "typestack", "account", "msisdn", "spCode", "bundleName", "bundleType", "tiUsername", "product", "telNumber" }
                .Where(name => values[name] != null)
                .Select(name => "<input type=\"hidden\" name=\"" + name + "\" value=\"" + WebUtility.HtmlEncode(values[name]) + "\">");
            return "<!DOCTYPE html><html><head><title>Card payment</title></head><body>"
                + "<h1>Card payment</h1>"
                + "<p>" + WebUtility.HtmlEncode(Describe(kind, values, state)) + "</p>"
                + "<form method=\"post\" action=\"" + page + "/pay\">" + string.Concat(purchase)
                + "<input type=\"text\" id=\"cardNumber\" name=\"cardNumber\" placeholder=\"Card number\">"
                + "<input type=\"text\" id=\"cardHolder\" name=\"cardHolder\" placeholder=\"Name on card\">"
                + "<input type=\"text\" id=\"expiry\" name=\"expiry\" placeholder=\"MM/YY\">"
                + "<input type=\"password\" id=\"cvv\" name=\"cvv\" placeholder=\"CVV\">"
                + "<button type=\"submit\" id=\"pay\">Pay</button></form>"
                + "<a id=\"cancel\" href=\"" + CompletionUrl(kind, "cancel") + "\">Cancel</a>"
                + "</body></html>";
        }

        // What the payment buys, in the words of the gateway's page and console.
        private static string Describe(string kind, RequestValues values, ServerState state)
        {
            switch (kind)
            {
                case "pb":
                    return "Bill payment of " + Rands(Cents(values["amount"])) + " to account " + values["account"];
                case "bp":
                    var offer = OfferOf(state, CommandCentreEndpoints.FindService(state, values["msisdn"]), values["spCode"]);
                    return values["bundleName"] + " (" + values["bundleType"] + ") for " + values["msisdn"] + (offer == null ? "" : ": " + Rands(offer.Price * 100));
                case "ti":
                    return "Top-up " + values["product"] + " of " + Rands(Cents(values["amount"])) + " for " + values["tiUsername"];
                default:
                    return "Airtime of " + Rands(Cents(values["amount"])) + " for " + values["telNumber"];
            }
        }

        // Applies an approved payment to the state; why it could not be, or null.
        private static string Apply(string kind, RequestValues values, ServerState state)
        {
            if (kind == "pb")
            {
                var account = state.Data.Subscribers.SelectMany(s => s.Accounts)
                    .FirstOrDefault(a => a.BanNumber == values["account"] || a.CrmFinancialAccountId == values["account"]);
                if (account == null)
                    return "no such account";
                var billing = state.Billing(account);
                billing.Payments.Add(new Payment { InvoiceNumber = billing.InvoicesByDate.LastOrDefault()?.InvoiceNumber, Date = DateTime.Now, Amount = Cents(values["amount"]) / 100m, Type = "Card" });
                return null;
            }

            var service = kind == "ti"
                ? state.Data.Subscribers.SelectMany(s => s.Accounts).SelectMany(a => a.Services).FirstOrDefault(s => s.IspAccessUserName != null && string.Equals(s.IspAccessUserName, values["tiUsername"], StringComparison.OrdinalIgnoreCase))
                : CommandCentreEndpoints.FindService(state, kind == "air" ? values["telNumber"] : values["msisdn"]);
            if (service == null)
                return "no such number";
            if (kind == "air")
            {
                service.Balances.Airtime += Cents(values["amount"]) / 100m;
                return null;
            }

            // A bundle, or an FLLA top-up: an offer of the product's eligible bundles; an ISP top-up: an ISP bundle.
            var code = kind == "bp" ? values["spCode"] : values["product"];
            var offer = OfferOf(state, service, code);
            var ispBundle = state.Data.IspBundles.SelectMany(t => t.Bundles).FirstOrDefault(b => b.Code == code);
            if (offer == null && (kind == "bp" || ispBundle == null))
                return "no such bundle";
            service.Balances.DataMB += offer?.DataMB ?? VolumeMB(ispBundle.Volume);
            service.Balances.Sms += offer?.Sms ?? 0;
            service.Balances.VoiceMinutes += offer?.VoiceMinutes ?? 0;
            return null;
        }

        private static BundleOffer OfferOf(ServerState state, Service service, string huaweiRef) =>
            service == null ? null : CommandCentreEndpoints.EligibleBundles(state, service)
                .SelectMany(c => c.Bundles.Concat(c.Groups.SelectMany(g => g.Bundles))).FirstOrDefault(b => b.HuaweiRef == huaweiRef);

        // "10GB", "500MB": the volume in MB.
        private static decimal VolumeMB(string volume) =>
            decimal.Parse(volume.Substring(0, volume.Length - 2), CultureInfo.InvariantCulture) * (volume.EndsWith("GB", StringComparison.OrdinalIgnoreCase) ? 1024 : 1);

        private static decimal Cents(string amount) =>
            decimal.TryParse(amount, NumberStyles.Number, CultureInfo.InvariantCulture, out var cents) ? Math.Truncate(cents) : 0;

        private static string Rands(decimal cents) => "R " + (cents / 100m).ToString("0.00", CultureInfo.InvariantCulture);
    }
}
