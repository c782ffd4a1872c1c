/*
 * Tests the Command Centre's top-up and transfer jobs for the prepaid subscriber. Most tests reach
 * the screen through DashboardTests.LoggedIn and DashboardTests.Until. CommandCentre opens the
 * page from the Products tab, and Item turns an item's shown name into the id to tap. Each
 * purchase, voucher, transfer or advance is checked twice: on screen, and against the balances in
 * the server's console line. That line comes from ConsoleLine as the matched text, so worked rand
 * amounts can be compared directly. Two tests skip CommandCentre: one enters from the side menu
 * and one starts an on-net server that needs no login.
 */
using System.Linq;
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The Command Centre and top-up jobs, against the backend stand-in.</summary>
    public class CommandCentreTests
    {
        /// <summary>Logs Sipho (prepaid, R12.75 airtime) in and opens his phone's Command Centre from the Products tab.</summary>
        static Phone CommandCentre(PrirodexServer server, string button = "topupLabelButton")
        {
            // The prepaid subscriber is named because LoggedIn defaults to the postpaid one.
            var phone = DashboardTests.LoggedIn(server, "sipho.dlamini@mail.example", "Sipho2024");
            phone.Send("tap tabLayoutTextView#2");
            // The products load in the background; on a busy machine that can take longer than one wait.
            for (var wait = 0; wait < 3 && !phone.Screen.Contains(button); wait++)
                DashboardTests.Until(phone, button);
            // Until gives up after 30 seconds without failing, so the loop allows up to three such
            // waits. If the button never shows, the tap is still sent.
            phone.Send("tap " + button);
            // The phone is returned only once item names are listed, so callers can use
            // phone.Screen and Item right away.
            DashboardTests.Until(phone, "command_centre_item_name");
            return phone;
        }

        /// <summary>The id of the shown Command Centre item of that name (command_centre_item_name#N).</summary>
        static string Item(Phone phone, string name)
        {
            // These are the dump lines naming Command Centre items, kept in screen order.
            var names = phone.Screen.Split('\n').Where(line => line.Contains("command_centre_item_name")).ToList();
            // FindIndex is zero-based and gives -1 for a name not shown.
            var index = names.FindIndex(line => line.EndsWith("\"" + name + "\""));
            // The first element carries no suffix, so index 0 gives the bare id, and index 2 gives
            // "#3". A -1 also fails the index > 0 test and yields the bare id.
            return "command_centre_item_name" + (index > 0 ? "#" + (index + 1) : "");
        }

        [Fact]
        public void AProductsCommandCentreListsWhatItsFeasibilityAndEligibleBundlesOffer()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server, "manageLabelButton");

            // phone.Screen is the last dump received, read without sending a command.
            var manage = phone.Screen;
            Assert.Contains("CommandCentreManageFragment", manage);
            Assert.Contains("\"Transfer Airtime\"", manage);
            Assert.Contains("\"Protect Your Mobile Number\"", manage);
            // Multi-SIM management is not offered for this product, so its item must be absent.
            Assert.DoesNotContain("\"Manage Multi-SIM\"", manage);

            // Tapping android:text1 switches to the product's top-up items, which list the bundle
            // kinds it is eligible for.
            var topUp = phone.Send("tap android:text1");
            Assert.Contains("\"Data Bundles\"", topUp);
            Assert.Contains("\"SMS/MMS Bundles\"", topUp);
            Assert.Contains("\"Emergency Top Up\"", topUp);
        }

        [Fact]
        public void TheSideMenusTopUpOpensAnIspProductsCommandCentreWithNothingToSubscribeTo()
        {
            using var server = new PrirodexServer();
            using var phone = DashboardTests.LoggedIn(server, "sipho.dlamini@mail.example", "Sipho2024");

            phone.Send("tap home");
            // The side menu's first quick link opens the list of products that can be topped up.
            var products = phone.Send("tap quick_link");
            Assert.Contains("TopupQuickLinkFragment", products);
            Assert.Contains("\"Router\"", products);

            // The third product's Command Centre offers only ISP bundles. Its second page,
            // android:text1#2, has nothing to subscribe to and shows the load message.
            phone.Send("tap topup_product_name#3");
            var commandCentre = DashboardTests.Until(phone, "command_centre_item_name");
            Assert.Contains("\"ISP Bundles\"", commandCentre);
            Assert.DoesNotContain("\"Data Bundles\"", commandCentre);
            Assert.Contains("\"We are unable to load your info at this point\"", phone.Send("tap android:text1#2"));
        }

        [Fact]
        public void ABundleBoughtWithAirtimeIsPaidFromTheAirtimeAndTooLittleAirtimeIsRefused()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server);

            phone.Send("tap command_centre_item_name");
            phone.Send("tap spinner_item#2");
            phone.Send("tap spinner_item#6");
            phone.Send("tap spinner_item#8");
            phone.Send("tap data_bundle_next");
            var refused = phone.Send("tap continue_button");
            // The 250MB Daily bundle costs more than the R12.75 balance, so it is refused with the
            // balance in the message.
            Assert.Contains("You do not have enough airtime to buy the 250MB Daily bundle. Your airtime balance is R12.75.", refused);

            phone.Send("tap retry_button");
            // After a retry, a smaller option is picked, and the next screen must name 50MB Daily
            // before the purchase is made.
            phone.Send("tap spinner_item#5");
            phone.Send("tap data_bundle_next");
            Assert.Contains("50MB Daily", phone.Screen);
            var bought = phone.Send("tap continue_button");
            Assert.Contains("You have successfully purchased a 50MB Daily bundle!", bought);
            // R12.75 − R5.00 = R7.75 of airtime left, and 500 + 50 = 550 MB of data.
            Assert.Contains("airtime R7.75, data 550 MB", server.ConsoleLine("Bundle DATA-D-50 bought.*"));
        }

        [Fact]
        public void AVoucherIsLoadedOnceAndItsFieldsAreChecked()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server);

            phone.Send("tap " + Item(phone, "Redeem Voucher"));
            // The empty PIN is caught before any call to redeem.
            Assert.Contains("Voucher PIN can't be empty", phone.Send("tap NextButton"));

            phone.Send("type MobileNumberEditText 0731112222");
            phone.Send("type VoucherEditText 1234567890123456");
            Assert.Contains("You have redeemed a voucher for 0731112222.", phone.Send("tap NextButton"));
            // R12.75 + R50.00 = R62.75 after redemption.
            Assert.Contains("airtime R62.75", server.ConsoleLine("Voucher 1234567890123456 redeemed.*"));

            phone.Send("tap CancelButton");
            // Repeating Next with the same voucher after Cancel must give a popup and no second
            // redemption message.
            var again = phone.Send("tap NextButton");
            Assert.Contains("GenericModalPopup", again);
            Assert.DoesNotContain("You have redeemed", again);
        }

        [Fact]
        public void AirtimeIsTransferredWithTheOtpTheDonorGotAndAWrongOtpOrTooMuchIsRefused()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server, "manageLabelButton");

            phone.Send("tap command_centre_item_name");
            phone.Send("type transfer_airtime_mobile_number 0839876543");
            phone.Send("tap spinner_item#4");
            phone.Send("tap transfer_airtime_terms");
            // R50.00 is more than the R12.75 balance, so the transfer is refused before any OTP is
            // sent.
            Assert.Contains("You cannot transfer R50.00: your airtime balance is R12.75.", phone.Send("tap transfer_airtime_button"));

            phone.Send("tap defaultButton");
            phone.Send("tap spinner_item#2");
            // With a smaller amount, the OTP screen opens, and OtpFor reads the code the server
            // issued for the donor's number.
            Assert.Contains("TransferAirtimeOTPFragment", phone.Send("tap transfer_airtime_button"));
            var otp = server.OtpFor("0731112222");

            // This always types a code that differs from the real one: "111111" when the real code
            // is "000000", and "000000" otherwise.
            phone.Send("type transfer_airtime_otp " + (otp == "000000" ? "111111" : "000000"));
            Assert.Contains("TransferAirtimeFailureFragment", phone.Send("tap transfer_airtime_otp_continue"));

            phone.Send("back");
            phone.Send("type transfer_airtime_otp " + otp);
            Assert.Contains("TransferAirtimeSuccessFragment", phone.Send("tap transfer_airtime_otp_continue"));
            // R12.75 − R10.00 leaves the donor with R2.75.
            Assert.Contains("from 0731112222 (R2.75) to 0839876543 (R10.00)", server.ConsoleLine("Airtime R10.00 moved.*"));
        }
    
        [Fact]
        public void OnNetWithoutLoginThePhonesNumberTransfersAirtimeAtOnce()
        {
            // Starting the server with these on-net arguments makes the phone act as that number,
            // so no login or OTP step occurs and the transfer succeeds at once.
            using var server = new PrirodexServer("--onnet", "0731112222");
            using var phone = new Phone(server);
            DashboardTests.Until(phone, "top_up");
            phone.Send("tap top_up");
            DashboardTests.Until(phone, "command_centre_item_name");

            // This switches to the third page of the Command Centre, where the Transfer Airtime
            // item is listed.
            phone.Send("tap android:text1#3");
            phone.Send("tap " + Item(phone, "Transfer Airtime"));
            phone.Send("type transfer_airtime_mobile_number 0839876543");
            phone.Send("tap spinner_item#2");
            phone.Send("tap transfer_airtime_terms");
            Assert.Contains("TransferAirtimeSuccessFragment", phone.Send("tap transfer_airtime_button"));
            Assert.Contains("from 0731112222 (R2.75) to 0839876543 (R10.00)", server.ConsoleLine("Airtime R10.00 moved.*"));
        }

        [Fact]
        public void DataIsTransferredFromWhatTheDonorHasAndTooMuchShowsTheFailureScreen()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server, "manageLabelButton");

            phone.Send("tap " + Item(phone, "Transfer Data Bundles"));
            Assert.Contains("Mobile Number can't be empty", phone.Send("tap transfer_data_step1_button"));
            phone.Send("type transfer_data_step1_mobile_number 0839876543");
            phone.Send("tap transfer_data_step1_button");
            // The offered amounts follow the donor's own 500 MB, so no 1024 MB option may appear.
            Assert.Contains("\"500 MB\"", phone.Send("tap spinner_item#2"));
            Assert.DoesNotContain("\"1024 MB\"", phone.Screen);

            phone.Send("tap spinner_item#7");
            var popup = phone.Send("tap transfer_data_button");
            Assert.Contains("TransferDataSuccesPopup", popup);
            Assert.Contains("transferAirtimeResultTitle  PrirodexTextView  \"Transfer Data\"", popup);
            // 250 MB leaves the donor with 250; the console also shows the recipient's new total.
            Assert.Contains("from 0731112222 (250) to 0839876543 (10490)", server.ConsoleLine("Data 250 MB moved.*"));

            phone.Send("back");
            phone.Send("tap spinner_item#8");
            // A larger option than the donor now holds leads to the failure screen rather than a
            // popup.
            Assert.Contains("TransferDataFailureFragment", phone.Send("tap transfer_data_button"));
        }
    
        [Fact]
        public void AnAirtimeAdvanceIsAddedAndOwedAndListedAndAnotherIsRefused()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server);

            phone.Send("tap " + Item(phone, "Emergency Top Up"));
            // The advance amounts load in the background, so the test waits for the R10 option.
            DashboardTests.Until(phone, "\"R10\"");
            phone.Send("tap spinner_item#3");
            Assert.Contains("You need to accept the Terms and Conditions", phone.Send("tap btn_PurchaseAdvance"));
            phone.Send("tap advance_terms");
            Assert.Contains("TopupSuccessFragment", phone.Send("tap btn_PurchaseAdvance"));
            // An advance of R10.00 of airtime leaves R11.00 owed, R1.00 more than was given.
            Assert.Contains("10.00 airtime, owed R11.00", server.ConsoleLine("Advance ADV\\d+ for 0731112222.*"));

            phone.Send("back");
            phone.Send("tap advance_history_button");
            // The range runs from seven days ago to today, so it covers the advance just taken.
            phone.Send("type advance_history_start_date " + System.DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd"));
            phone.Send("type advance_history_end_date " + System.DateTime.Today.ToString("yyyy-MM-dd"));
            var history = phone.Send("tap advance_history_view");
            Assert.Contains("advance_transaction  PrirodexTextView  \"ADV", history);
            // The owed amount, 11, must appear in the history listing.
            Assert.Contains("\"11\"", history);

            phone.Send("back");
            phone.Send("back");
            phone.Send("tap " + Item(phone, "Emergency Top Up"));
            // With one advance outstanding, reopening offers no amounts, and the popup says none
            // were loaded.
            Assert.Contains("No Airtime options loaded", DashboardTests.Until(phone, "GenericModalPopup"));
        }

        [Fact]
        public void TheNumbersProtectionShowsAndIsChanged()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server, "manageLabelButton");

            phone.Send("tap " + Item(phone, "Protect Your Mobile Number"));
            // Protection starts on. One tap turns it off, and reopening the item must show the box
            // unticked, so the change was stored.
            var screen = DashboardTests.Until(phone, "protection_enabled");
            Assert.Contains("protection_enabled  CheckBox  [x]", screen);
            phone.Send("tap protection_enabled");
            phone.Send("back");
            phone.Send("tap " + Item(phone, "Protect Your Mobile Number"));
            Assert.Contains("protection_enabled  CheckBox  [ ]", DashboardTests.Until(phone, "protection_enabled"));
        }
    }
}
