// Stand-in for the Prirodex backend's billing records (data.json "billingAccounts"): for each billing account (by BAN)
// its EFT reference, payment term, invoices and payments. Bill dates are kept relative to today (an invoice is for the
// month "monthsAgo" months back, dated its last day; a payment is made "daysAfterBill" days after its invoice's date),
// so the last six months always have their bills. Every figure (amount due, balances carried) is worked out from them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrirodexServer
{
    public partial class ServerData
    {
        public List<BillingAccount> BillingAccounts { get; set; } = new List<BillingAccount>();
        public List<CrmContact> CrmContacts { get; set; } = new List<CrmContact>();
    }

    // What the CRM holds of a contact (data.json "crmContacts"): title, street address and electronic addresses (type M
    // mobile, PH home phone, E e-mail, ...).
    public class CrmContact
    {
        public string CrmContactId { get; set; }
        public string Title { get; set; }
        public StreetAddress StreetAddress { get; set; }
        public List<ElectronicAddress> ElectronicAddresses { get; set; } = new List<ElectronicAddress>();
    }

    public class StreetAddress
    {
        public string StreetNumber { get; set; }
        public string StreetName { get; set; }
        public string Suburb { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Province { get; set; }
    }

    public class ElectronicAddress
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }

    public class BillingAccount
    {
        public string BanNumber { get; set; }
        public string EftReference { get; set; }
        public int PaymentTermDays { get; set; } = 25;
        public StreetAddress BillingAddress { get; set; }
        public List<Invoice> Invoices { get; set; } = new List<Invoice>();
        public List<Payment> Payments { get; set; } = new List<Payment>();

        public IEnumerable<Invoice> InvoicesByDate => Invoices.OrderBy(i => i.BillDate);

        public DateTime DueDate(Invoice invoice) => invoice.BillDate.AddDays(PaymentTermDays);

        public DateTime PaymentDate(Payment payment) =>
            payment.Date ?? Invoices.First(i => i.InvoiceNumber == payment.InvoiceNumber).BillDate.AddDays(payment.DaysAfterBill);

        // What the account owes today: all invoiced charges less all payments.
        public decimal Outstanding => Invoices.Sum(i => i.Charges) - Payments.Sum(p => p.Amount);
    }

    public class Invoice
    {
        public string InvoiceNumber { get; set; }
        public string DocId { get; set; }
        public int MonthsAgo { get; set; }
        public decimal Charges { get; set; }

        public DateTime BillDate
        {
            get
            {
                var month = DateTime.Today.AddMonths(-MonthsAgo);
                return new DateTime(month.Year, month.Month, DateTime.DaysInMonth(month.Year, month.Month));
            }
        }
    }

    // A payment towards an invoice; Date is set for one made while the server runs, else it is worked out.
    public class Payment
    {
        public string InvoiceNumber { get; set; }
        public int DaysAfterBill { get; set; }
        public DateTime? Date { get; set; }
        public decimal Amount { get; set; }
        public string Type { get; set; }
    }

    public partial class ServerState
    {
        // The invoice each user asked to have e-mailed, and where to, until the OTP sent for it is given.
        private readonly Dictionary<string, (Invoice Invoice, string Email)> _invoiceMails = new Dictionary<string, (Invoice, string)>(StringComparer.OrdinalIgnoreCase);

        public void AwaitInvoiceOtp(Subscriber subscriber, Invoice invoice, string email)
        {
            _invoiceMails[subscriber.Username] = (invoice, email);
            SendOtp("invoice", subscriber.Username, subscriber.ContactNumber);
        }

        public (Invoice Invoice, string Email)? InvoiceMail(Subscriber subscriber) =>
            _invoiceMails.TryGetValue(subscriber.Username, out var mail) ? mail : null;

        // The subscriber's account with this BAN or CRM financial account id, or null.
        public static Account OwnAccount(Subscriber subscriber, string banOrFaId) =>
            string.IsNullOrWhiteSpace(banOrFaId) ? null
                : subscriber.Accounts.FirstOrDefault(a => a.BanNumber == banOrFaId.Trim() || a.CrmFinancialAccountId == banOrFaId.Trim());

        // The account's billing records; an account that has never been billed has none yet.
        public BillingAccount Billing(Account account)
        {
            var billing = Data.BillingAccounts.FirstOrDefault(b => b.BanNumber == account.BanNumber);
            if (billing == null)
            {
                billing = new BillingAccount { BanNumber = account.BanNumber, EftReference = account.BanNumber };
                Data.BillingAccounts.Add(billing);
            }
            return billing;
        }
    }
}
