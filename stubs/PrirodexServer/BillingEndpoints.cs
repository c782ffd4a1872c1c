// Stand-in for the Prirodex backend's billing services (eportal eCustomer and eBilling): an account's amount due
// (getAccountOutstandingBalance) and its financial summary - the bills of a period with the balances carried and the
// payments made towards each (getAccountFinancialSummary); e-mailing an invoice (getInvoices, sendInvoiceOTP,
// sendInvoicePDF), the OTP and the "sent" mail going to the console; the account settings' contact details and billing
// addresses (getCRMContactDetails, getCustomerBillingAccountInformation). Only the subscriber's own accounts and
// contact are answered.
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

            Api.Protected(app, state, "/eportal/eBilling/api/getInvoices", (subscriber, values, context) => Invoices(state, subscriber, values));
            Api.Protected(app, state, "/eportal/eBilling/api/sendInvoiceOTP", (subscriber, values, context) => SendInvoiceOtp(state, subscriber, values));
            Api.Protected(app, state, "/eportal/eBilling/api/sendInvoicePDF", (subscriber, values, context) => SendInvoicePdf(state, subscriber, values));
            Api.Protected(app, state, "/eportal/eCustomer/api/getCRMContactDetails", (subscriber, values, context) => ContactDetails(state, subscriber, values));
            Api.Protected(app, state, "/eportal/eCustomer/api/getCustomerBillingAccountInformation", (subscriber, values, context) => BillingInformation(state, subscriber, values));
        }

        // The account's invoices dated from fromdate to todate (yyyy-MM-dd), newest first.
        private static IResult Invoices(ServerState state, Subscriber subscriber, RequestValues values)
        {
            var account = ServerState.OwnAccount(subscriber, values["baID"]);
            if (account == null)
                return NotYourAccount();
            var from = DateTime.TryParse(values["fromdate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var f) ? f : DateTime.MinValue;
            var to = DateTime.TryParse(values["todate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var t) ? t : DateTime.MaxValue;
            return Reply.Ok(new
            {
                invoices = state.Billing(account).InvoicesByDate.Reverse().Where(i => i.BillDate >= from && i.BillDate <= to).Select(i => new
                {
                    documentHeader = new { documentID = i.DocId, billDate = i.BillDate, startPeriod = new DateTime(i.BillDate.Year, i.BillDate.Month, 1) }
                }).ToList()
            });
        }

        // The OTP for e-mailing one of the subscriber's invoices goes to their contact number.
        private static IResult SendInvoiceOtp(ServerState state, Subscriber subscriber, RequestValues values)
        {
            var email = values["emailAddress"]?.Trim();
            if (string.IsNullOrEmpty(email) || !email.Contains('@'))
                return Reply.Refused("bill-003", "E-mail address", "Please enter a valid e-mail address.");
            var invoice = subscriber.Accounts.SelectMany(a => state.Billing(a).Invoices).FirstOrDefault(i => i.DocId == values["docID"]);
            if (invoice == null)
                return Reply.Refused("bill-004", "Invoice unknown", "We could not find this invoice on your accounts.");
            state.AwaitInvoiceOtp(subscriber, invoice, email);
            return Reply.Ok(null, "We have sent a one-time PIN to " + Api.Masked(subscriber.ContactNumber) + ".");
        }

        // The right OTP sends the invoice asked for to the address given (the console stands in for the mail).
        private static IResult SendInvoicePdf(ServerState state, Subscriber subscriber, RequestValues values)
        {
            var mail = state.InvoiceMail(subscriber);
            var error = mail == null ? "otp_missing" : state.CheckOtp("invoice", subscriber.Username, values["otp"], true);
            if (error != null)
                return Reply.Refused(error, "One-time PIN", "The one-time PIN is not correct. Please check it, or ask for a new one.");
            var (invoice, email) = mail.Value;
            Console.WriteLine("Invoice " + invoice.InvoiceNumber + " (" + invoice.BillDate.ToString("MMMM yyyy", CultureInfo.InvariantCulture) + ", " + invoice.DocId + ") e-mailed to " + email);
            return Reply.Ok(null, "Your invoice is on its way to " + email + ".");
        }

        // The CRM's record of the subscriber's own contact: ID, title, street address and electronic addresses.
        private static IResult ContactDetails(ServerState state, Subscriber subscriber, RequestValues values)
        {
            if (values["crmContactId"] != subscriber.CrmContactId)
                return Reply.Refused("crm-001", "Contact unknown", "We could not find your contact details.");
            var contact = state.Data.CrmContacts.FirstOrDefault(c => c.CrmContactId == subscriber.CrmContactId) ?? new CrmContact();
            var street = contact.StreetAddress;
            return Reply.Ok(new
            {
                personalIdentification = new[] { new { documentType = subscriber.IdType, documentNumber = subscriber.IdNumber, isDefault = true } },
                personalDetails = new { title = contact.Title ?? "EMPTY", firstName = subscriber.Firstname, lastName = subscriber.Lastname },
                addresses = new
                {
                    electronicAddress = contact.ElectronicAddresses.Select(e => new { electronicAddressType = e.Type, electronicAddressValue = e.Value, isPrimaryInd = false }).ToList(),
                    streetAddress = street == null ? null : new
                    {
                        addressType = "Street",
                        streetNumber = street.StreetNumber,
                        streetName = street.StreetName,
                        suburb = street.Suburb,
                        postalcode = street.PostalCode,
                        city = street.City,
                        province = street.Province,
                        country = "South Africa"
                    }
                }
            });
        }

        // The billing arrangements of the customer, or of the account one of the subscriber's services is on (the app
        // sends an account's service id under crmCustomerId), with their billing addresses.
        private static IResult BillingInformation(ServerState state, Subscriber subscriber, RequestValues values)
        {
            var id = values["crmCustomerId"];
            var accounts = subscriber.Accounts.Where(a => id != null && (id == subscriber.CrmCustomerId || a.Services.Any(s => s.ServiceId == id))).ToList();
            if (accounts.Count == 0)
                return NotYourAccount();
            return Reply.Ok(accounts.Select(account =>
            {
                var address = state.Billing(account).BillingAddress;
                return new
                {
                    billingArangementId = account.BanNumber,
                    baDetails = new
                    {
                        accountNumber = account.BanNumber,
                        bANumber = account.BanNumber,
                        billingArrangementStatus = account.Status,
                        billingArrangementBillInfo = new { billFormat = "Email", billLanguage = "English", emailAddress = subscriber.Username },
                        addressInformation = address == null ? null : new
                        {
                            physicalStreetNumber = address.StreetNumber,
                            physicalStreetName = address.StreetName,
                            physicalSuburb = address.Suburb,
                            physicalTown = address.City,
                            physicalPostalCode = address.PostalCode
                        }
                    },
                    contactInfo = new { customerID = subscriber.CrmCustomerId, customerName = subscriber.Firstname + " " + subscriber.Lastname }
                };
            }).ToList());
        }

        public static IResult NotYourAccount() =>
            Reply.Refused("bill-001", "Account unknown", "This account is not linked to your profile.");

        private static bool TryMonth(string value, out DateTime month) =>
            DateTime.TryParseExact(value, "yyyyMM", CultureInfo.InvariantCulture, DateTimeStyles.None, out month);
    }
}
