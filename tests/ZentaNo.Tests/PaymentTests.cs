using System.Collections.Generic;
using System.Net.Http;
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The card payment jobs, from the app's start against the backend stand-in, whose
    /// card gateway declines a payment unless the test has it approve.</summary>
    public class PaymentTests
    {
        /// <summary>Gives the command; the screen once it shows the text.</summary>
        static string Until(Phone phone, string command, string expected)
        {
            phone.Send(command);
            return DashboardTests.Until(phone, expected);
        }

        /// <summary>The test's own call to the card gateway: approve the payments that follow.</summary>
        static void Approve(PrirodexServer server)
        {
            // Without this call every card payment is declined. It holds for the payments after it
            // on this server, and a failed post fails the test.
            using var http = new HttpClient();
            http.PostAsync(server.Url + "/fascis/cc/approve", new FormUrlEncodedContent(new Dictionary<string, string> { ["approve"] = "true" })).Result.EnsureSuccessStatusCode();
        }

        /// <summary>On the card gateway's page: types the card and pays; the screen once the app shows the result.</summary>
        static string PayByCard(Phone phone)
        {
            phone.Send("type cardNumber 4111111111111111");
            phone.Send("type cardHolder T Mokoena");
            phone.Send("type expiry 12/29");
            phone.Send("type cvv 123");
            return Until(phone, "tap pay", "PayBillFinalPopUp");
        }

        /// <summary>From the app's payment page on to the card gateway's: the card declined, then, after the test's own call
        /// approves, paid again; the gateway's page and the two results. The result and the payment dialogs are closed.</summary>
        static (string Gateway, string Declined, string Approved) PayDeclinedThenApproved(PrirodexServer server, Phone phone)
        {
            var gateway = Until(phone, "tap continue", "cardNumber");
            var declined = PayByCard(phone);
            // The order matters: the first payment must meet a gateway that still declines, so the
            // approval is posted only between the two card payments.
            Approve(server);
            // Retry goes back to the gateway's card page, where the card is typed again.
            phone.Send("tap retry_button");
            var approved = PayByCard(phone);
            phone.Send("tap cancel_button");
            phone.Send("tap close_img");
            return (gateway, declined, approved);
        }

        [Fact]
        public void AirtimeByCardIsDeclinedUntilTheGatewayApprovesAndThenTheAirtimeBalanceGoesUp()
        {
            using var server = new PrirodexServer();
            using var phone = DashboardTests.LoggedIn(server);
            Until(phone, "tap tabLayoutTextView#2", "topupLabelButton");
            Until(phone, "tap topupLabelButton", "Buy airtime by card.");
            Until(phone, "tap command_centre_item_name#4", "GetAirtimeActivity");
            phone.Send("type amountEditText 69.99");
            // The amount travels in cents, so 69.99 becomes 6999.
            Until(phone, "tap nextButton", "purchaseairtime.html?telNumber=0821234567&amount=6999");
            var (gateway, declined, approved) = PayDeclinedThenApproved(server, phone);
            Assert.Contains("Airtime of R 69.99 for 0821234567", gateway);
            Assert.Contains("title  PrirodexTextView  \"Failed\"", declined);
            Assert.Contains("Please try again.", declined);
            Assert.Contains("You have successfully purchased Airtime.", approved);

            phone.Send("back");
            phone.Send("back");
            // The refreshed airtime balance must include the 69.99 just bought.
            Assert.Contains("\"R105.49\"", Until(phone, "tap general_refresh", "R105.49"));
        }

        [Fact]
        public void ADataBundleByCardIsDeclinedUntilTheGatewayApprovesAndThenTheProductHasItsData()
        {
            using var server = new PrirodexServer();
            using var phone = DashboardTests.LoggedIn(server);
            Until(phone, "tap tabLayoutTextView#2", "topupLabelButton");
            Until(phone, "tap topupLabelButton", "command_centre_item_name");
            Until(phone, "tap command_centre_item_name", "GPRSBundlesActivity");
            // These picks lead to the DATA-M-1024 product in the next page's link. Changing the
            // bundle lists would change which rows they hit.
            phone.Send("tap spinner_item#3");
            phone.Send("tap spinner_item#5");
            phone.Send("tap spinner_item#9");
            Until(phone, "tap data_bundle_next", "purchasebundle.html?msisdn=0821234567&spCode=DATA-M-1024");
            var (gateway, declined, approved) = PayDeclinedThenApproved(server, phone);
            Assert.Contains("1GB Monthly (Data Bundles) for 0821234567: R 85.00", gateway);
            Assert.Contains("title  PrirodexTextView  \"Failed\"", declined);
            Assert.Contains("You have successfully purchased a 1GB Monthly bundle!", approved);

            phone.Send("back");
            phone.Send("back");
            // 2048 MB left and the 1024 MB bought
            Assert.Contains("remainingAmountLabel  TextView  \"3\"", Until(phone, "tap general_refresh", "remainingAmountLabel  TextView  \"3\""));
        }

        [Fact]
        public void ABillPaidByCardFromTheAccountOverviewIsDeclinedUntilTheGatewayApprovesAndThenTheAmountDueGoesDown()
        {
            using var server = new PrirodexServer();
            using var phone = DashboardTests.LoggedIn(server);
            Until(phone, "tap tabLayoutTextView#3", "mybill_item_title");
            Until(phone, "tap mybill_item_title", "account_total_pay_now");
            // Every test starts a new server, so the amount due is 733.75 before each bill
            // payment.
            Assert.Contains("amountOutstandingTextView  PrirodexTextView  \"733.75\"", Until(phone, "tap account_total_pay_now", "PayBillFragment"));
            phone.Send("type amountEditText 19.99");
            Until(phone, "tap continueButton", "paybill.html?amount=1999&stack=NGBSS&typestack=mobile&account=FA-700001");
            var (_, declined, approved) = PayDeclinedThenApproved(server, phone);
            Assert.Contains("\"Payment unsuccessful\"", declined);
            Assert.Contains("\"Payment successful\"", approved);

            phone.Send("back");
            Until(phone, "back", "mybill_item_amount");
            // The amount due after paying: 733.75 - 19.99 = 713.76.
            Assert.Contains("mybill_item_amount  PrirodexTextView  \"R713.76\"", Until(phone, "tap menu_refresh", "R713.76"));
        }

        [Fact]
        public void ABillPaidByCardFromTheDashboardIsDeclinedUntilTheGatewayApprovesAndThenTheAmountDueGoesDown()
        {
            using var server = new PrirodexServer();
            using var phone = DashboardTests.LoggedIn(server);
            Until(phone, "screen", "spinner_item#3");
            Until(phone, "tap spinner_item#3", "pay_now_button");
            var payBill = Until(phone, "tap pay_now_button", "PayBillFragment");
            Assert.Contains("amountOutstandingTextView  PrirodexTextView  \"733.75\"", payBill);
            phone.Send("type amountEditText 200");
            // 200 rand in cents is 20000.
            Until(phone, "tap continueButton", "paybill.html?amount=20000&stack=NGBSS&typestack=mobile&account=FA-700001");
            var (gateway, declined, approved) = PayDeclinedThenApproved(server, phone);
            Assert.Contains("Bill payment of R 200.00 to account FA-700001", gateway);
            Assert.Contains("\"Payment unsuccessful\"", declined);
            Assert.Contains("\"Payment successful\"", approved);
            Assert.Contains("*Please note that it will take up to 3 days to reflect.", approved);

            phone.Send("back");
            // The amount due after paying: 733.75 - 200.00 = 533.75.
            Assert.Contains("bill_amount  PrirodexTextView  \"R533.75\"", Until(phone, "tap prirodex_refresh", "R533.75"));
        }

        [Fact]
        public void TooLittleAirtimeIsRefusedAndBothCancelLinksCloseThePaymentWithoutPaying()
        {
            using var server = new PrirodexServer();
            using var phone = DashboardTests.LoggedIn(server);
            Until(phone, "tap tabLayoutTextView#2", "topupLabelButton");
            Until(phone, "tap topupLabelButton", "Buy airtime by card.");
            Until(phone, "tap command_centre_item_name#4", "GetAirtimeActivity");
            phone.Send("type amountEditText 20");
            // Below the R50 minimum, the next step is refused with this message.
            Assert.Contains("Payment amount must be at least R50", phone.Send("tap nextButton"));

            phone.Send("type amountEditText 60");
            Until(phone, "tap nextButton", "purchaseairtime.html");
            // Cancel on the app's own payment page closes the dialog. The second cancel does the
            // same from the gateway's card page, and neither one pays.
            Assert.DoesNotContain("PaymentWebViewPopupTablet", phone.Send("tap cancel"));
            Until(phone, "tap nextButton", "purchaseairtime.html");
            Until(phone, "tap continue", "cardNumber");
            Assert.DoesNotContain("PaymentWebViewPopupTablet", phone.Send("tap cancel"));
            Assert.Contains("GetAirtimeActivity", phone.Screen);
        }

        [Fact]
        public void AnIspTopUpByCardIsDeclinedUntilTheGatewayApprovesAndThenTheProductHasTheData()
        {
            using var server = new PrirodexServer();
            using var phone = DashboardTests.LoggedIn(server, "sipho.dlamini@mail.example", "Sipho2024");
            Until(phone, "screen", "spinner_item#4");
            // The ISP product starts with 2 GB left.
            Assert.Contains("amount_left_value  PrirodexTextView  \"2\"", Until(phone, "tap spinner_item#4", "GB LEFT"));
            phone.Send("tap home");
            Until(phone, "tap quick_link", "topup_product_name#3");
            Until(phone, "tap topup_product_name#3", "ISP Bundles");
            Until(phone, "tap command_centre_item_name", "FixedLineBundlesActivity");
            phone.Send("tap spinner_item#2");
            phone.Send("tap spinner_item#4");
            // 14900 is the bundle's price in cents, R149.00.
            Until(phone, "tap fixed_line_bundle_next", "isptopup.html?tiUsername=sipho.d@isp.prirodex.example&product=ISP-10GB&amount=14900");
            var (_, declined, approved) = PayDeclinedThenApproved(server, phone);
            Assert.Contains("\"Payment unsuccessful\"", declined);
            Assert.Contains("\"Payment successful\"", approved);

            phone.Send("back");
            Until(phone, "back", "DashboardFragment");
            // 2 GB left and the 10 GB bought
            Assert.Contains("amount_left_value  PrirodexTextView  \"12\"", Until(phone, "tap prirodex_refresh", "amount_left_value  PrirodexTextView  \"12\""));
        }
    }
}
