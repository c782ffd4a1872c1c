// Stand-in for the Prirodex backend's billing services (eportal eCustomer and eBilling): an account's amount due
// (getAccountOutstandingBalance, jobs J13 and J21) and its financial summary - the bills of a period with the balances
// carried and the payments made towards each (getAccountFinancialSummary, jobs J13 and J22-J24, J26). Only the
// subscriber's own accounts are answered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace PrirodexServer
{
    public static class BillingEndpoints
    {
        public static void Map(WebApplication app, ServerState state)
        {
            Api.Protected(app, state, "/eportal/eCustomer/api/getAccountOutstandingBalance", (subscriber, values, context) =>
            {
                var account = ServerState.OwnAccount(subscriber, values["banOrCrmFaId"]);
                if (account == null)
                    return NotYourAccount();

                var outstanding = state.Billing(account).Outstanding;
                return Reply.Ok(new { billAmount = outstanding, customerAccountBalance = outstanding });
            });

            // The bills whose month lies from startDate to endDate (yyyyMM; a missing end: up to now), each followed by
            // the payments made towards it.
            Api.Protected(app, state, "/eportal/eBilling/api/getAccountFinancialSummary", (subscriber, values, context) =>
            {
                var account = ServerState.OwnAccount(subscriber, values["accountNumber"]);
                if (account == null)
                    return NotYourAccount();
                if (!TryMonth(values["startDate"], out var from) || !TryMonth(values["endDate"] ?? DateTime.Today.ToString("yyyyMM"), out var to))
                    return Reply.Refused("bill-002", "Billing period", "The billing period asked for is not valid.");

                var billing = state.Billing(account);
                var summaries = new List<object>();
                var carried = 0m;
                DateTime? previousBill = null;
                foreach (var invoice in billing.InvoicesByDate)
                {
                    var paid = billing.Payments.Where(p => billing.PaymentDate(p) <= invoice.BillDate && (previousBill == null || billing.PaymentDate(p) > previousBill)).Sum(p => p.Amount);
                    var opening = carried;
                    carried = opening - paid + invoice.Charges;
                    previousBill = invoice.BillDate;

                    var month = new DateTime(invoice.BillDate.Year, invoice.BillDate.Month, 1);
                    if (month < from || month > to)
                        continue;

                    object Summary(decimal amount, string vat, Payment payment) => new
                    {
                        billMonth = invoice.BillDate,
                        invoiceNumber = invoice.InvoiceNumber,
                        paymentDueDate = billing.DueDate(invoice),
                        openingBalanceAmt = opening,
                        prevOutstandingBalanceAmt = opening - paid,
                        totalPaymentAmt = amount,
                        totalOutstandingAmt = carried,
                        coinDiscontinued = "0.00",
                        vatPayment = vat,
                        paymentDate = payment == null ? (DateTime?)null : billing.PaymentDate(payment),
                        paymentType = payment?.Type
                    };
                    summaries.Add(Summary(paid, Math.Round(invoice.Charges * 15m / 115m, 2).ToString("0.00", CultureInfo.InvariantCulture), null));
                    foreach (var payment in billing.Payments.Where(p => p.InvoiceNumber == invoice.InvoiceNumber).OrderBy(billing.PaymentDate))
                        summaries.Add(Summary(payment.Amount, "0.00", payment));
                }

                return Reply.Ok(new
                {
                    financialAccount = new
                    {
                        accountNumber = account.BanNumber,
                        baNumber = account.BanNumber,
                        serviceId = account.Services.FirstOrDefault()?.ServiceId,
                        eftReference = billing.EftReference,
                        accountSummaries = summaries
                    }
                });
            });
        }

        public static IResult NotYourAccount() =>
            Reply.Refused("bill-001", "Account unknown", "This account is not linked to your profile.");

        private static bool TryMonth(string value, out DateTime month) =>
            DateTime.TryParseExact(value, "yyyyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out month);
    }
}
