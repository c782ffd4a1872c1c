/*
 * Each test logs the seeded subscriber in through Phone, opens the Accounts tab or an account's
 * overview, and checks what the bill screens show. The app loads data in the background, so each
 * step that waits goes through Until. Until sends the command once, then keeps reading the screen
 * until the expected text appears or 90 seconds pass. It returns the last screen whatever it
 * holds, so the caller's assertions report any failure. OpenOverview builds on OpenAccounts, and
 * every test starts from one of them.
 */
using System;
using System.Threading;
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The bills jobs, from the app's start against the backend stand-in.</summary>
    public class BillTests
    {
        /// <summary>Gives the command, then looks again while the app is still fetching, until the screen shows the text.</summary>
        static string Until(Phone phone, string command, string expected)
        {
            var screen = phone.Send(command);
            // Only the screen is re-read, so a tap is never repeated; at 250 ms between reads this
            // is at most about 360 reads.
            for (var deadline = DateTime.UtcNow.AddSeconds(90); !screen.Contains(expected) && DateTime.UtcNow < deadline;)
            {
                Thread.Sleep(250);
                screen = phone.Send("screen");
            }
            return screen;
        }

        /// <summary>Logs Thandi in and opens the Accounts tab.</summary>
        static string OpenAccounts(Phone phone)
        {
            phone.Send("type edit_username thandi.mokoena@mail.example");
            phone.Send("type edit_secret Prirodex123");
            // Each step waits for the next screen's view before moving on; tabLayoutTextView#3 is
            // the Accounts tab, which is ready once an amount due is drawn.
            Until(phone, "tap button", "welcome_next");
            Until(phone, "tap welcome_next", "LoggedInTabActivity");
            return Until(phone, "tap tabLayoutTextView#3", "mybill_item_amount");
        }

        /// <summary>Logs Thandi in and opens her account's overview.</summary>
        static string OpenOverview(Phone phone)
        {
            OpenAccounts(phone);
            return Until(phone, "tap mybill_item_title", "account_item_title");
        }

        [Fact]
        public void TheAccountsTabShowsEachBillingAccountWithItsAmountDue()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            var screen = OpenAccounts(phone);

            // Assert.True with the screen as its message prints the whole screen text if the
            // fragment is missing.
            Assert.True(screen.Contains("MyBillFragment"), screen);
            Assert.Contains("\"Household\"", screen);
            // 3670.80 invoiced over six months less 2937.05 paid
            Assert.Contains("\"R733.75\"", screen);
        }

        [Fact]
        public void AnAccountOpensItsOverviewWithItsTotalAndProducts()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            var screen = OpenOverview(phone);

            Assert.Contains("MyBillAccountTotalFragment", screen);
            Assert.Contains("\"R733.75\"", screen);
            Assert.Contains("\"Home phone\"", screen);
        }

        [Fact]
        public void HowToPayAndEftShowTheAccountsReference()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            OpenOverview(phone);

            // The popup and the EFT page both show the same payment reference for the account.
            var popup = Until(phone, "tap account_total_how_do_i_pay", "eftRefLabel");
            Assert.Contains("HowDoIPayPopup", popup);
            Assert.Contains("eftRefLabel  PrirodexTextView  \"PRZ4001234567\"", popup);

            phone.Send("tap defaultButton");
            var eft = Until(phone, "tap account_total_eft", "eft_reference");
            Assert.Contains("eft_reference  PrirodexTextView  \"PRZ4001234567\"", eft);
        }

        [Fact]
        public void TheCurrentBillShowsLastMonthsBillWithTheBalanceCarried()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            OpenOverview(phone);

            // The wait is for the row marked #6, whose amount matches the total.
            var screen = Until(phone, "tap account_total_current_bill", "current_bill_row_amount#6");

            Assert.Contains("current_bill_total  PrirodexTextView  \"R733.75\"", screen);
            // October's 612.40 less the 500.00 paid towards it, carried into November's bill
            Assert.Contains("current_bill_row_amount  TextView  \"R 112.40\"", screen);
            Assert.Contains("current_bill_row_amount#6  TextView  \"R 733.75\"", screen);
        }

        [Fact]
        public void PaymentHistoryListsThePaymentsAndOneOpensItsDetails()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            OpenOverview(phone);

            var history = Until(phone, "tap account_total_payment_history", "payment_item_amount#6");
            Assert.Contains("payment_item_type#2  PrirodexTextView  \"Card\"", history);

            // Tapping a payment's date opens the popup with its amount and invoice number.
            var details = Until(phone, "tap payment_item_date#2", "PaymentHistoryInvoicePopup");
            Assert.Contains("\"R 290.00\"", details);
            Assert.Contains("\"Invoice Number: INV-70000103\"", details);
        }

        [Fact]
        public void EmailingABillNeedsTheOtpTheServerSent()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            OpenOverview(phone);
            Until(phone, "tap account_total_current_bill", "current_bill_overview_email");
            Until(phone, "tap current_bill_overview_email", "email_bill_send");
            Until(phone, "tap email_bill_send", "email_bill_otp_submit");
            // The code is read only after the submit screen has appeared, because the send step
            // asked the server for it.
            var otp = server.OtpFor("0821234567");

            // The wrong code always differs from the real one: if the real code is 000000, 111111
            // is typed.
            phone.Send("type email_bill_otp " + (otp == "000000" ? "111111" : "000000"));
            // The submit button is already on screen, so this returns at once; the refusal shows
            // because the final fragment is not reached.
            var refused = Until(phone, "tap email_bill_otp_submit", "email_bill_otp_submit");
            Assert.DoesNotContain("EmailBillFinalFragment", refused);

            phone.Send("type email_bill_otp " + otp);
            var sent = Until(phone, "tap email_bill_otp_submit", "email_bill_final_text");
            // The expected text names the previous month, formatted in the test's current culture.
            var month = DateTime.Today.AddMonths(-1).ToString("MMMM yyyy");
            Assert.Contains("Your " + month + " invoice will arrive in your inbox shortly.", sent);
        }

        [Fact]
        public void ADisputeWithItsReasonIsLoggedAndShowsItsCaseNumber()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            OpenOverview(phone);
            Until(phone, "tap account_total_current_bill", "current_bill_overview_dispute");
            Until(phone, "tap current_bill_overview_dispute", "dispute_button");
            // No service number: the form asks for none.
            phone.Send("tap spinner_item#10");  // November's invoice
            phone.Send("tap spinner_item#15");  // Detailed Billing
            phone.Send("type dispute_contact_number 0821234567");

            // With no comments, the form refuses and stays put without logging a case.
            var refused = phone.Send("tap dispute_button");
            Assert.Contains("Please describe the nature of your dispute", refused);
            Assert.DoesNotContain("DisputeLoggedFragment", refused);

            phone.Send("type dispute_comments A call is charged twice");
            var logged = Until(phone, "tap dispute_button", "dispute_logged_case_ref");
            // Disputes come back with a TKT- ticket reference rather than a CAS- case reference.
            Assert.Matches("dispute_logged_case_ref  PrirodexTextView  \"TKT-\\d+\"", logged);
        }

        [Fact]
        public void AccountSettingsShowTheCrmDetailsAndAChangeRequestLogsACase()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            OpenOverview(phone);
            Until(phone, "tap menu_account_settings", "account_settings_billing_address");

            // Each settings page is opened from the settings list and left with back before the
            // next one.
            var billing = Until(phone, "tap account_settings_billing_address", "billing_address_code");
            Assert.Contains("billing_address_address  PrirodexTextView  \"27 Fourth Street\"", billing);
            phone.Send("back");
            var personal = Until(phone, "tap account_settings_personal_details", "personal_details_id_number");
            Assert.Contains("personal_details_title  PrirodexTextView  \"Ms\"", personal);
            phone.Send("back");

            Until(phone, "tap account_settings_contact_details", "contact_details_request_change");
            Until(phone, "tap contact_details_request_change", "case_contact_request");
            phone.Send("type case_contact_number 0821234567");
            // The change request logs a case whose CAS- reference is shown.
            var done = Until(phone, "tap case_contact_request", "Case reference number");
            Assert.Matches("Case reference number: CAS-\\d+", done);
        }
    }
}
