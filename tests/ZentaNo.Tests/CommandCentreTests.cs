using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The Command Centre and top-up jobs (J20, J31 airtime, J34-J37, J12), against the backend stand-in.</summary>
    public class CommandCentreTests
    {
        /// <summary>Logs Sipho (prepaid, R12.75 airtime) in and opens his phone's Command Centre from the Products tab.</summary>
        static Phone CommandCentre(PrirodexServer server, string button = "topupLabelButton")
        {
            var phone = new Phone(server);
            phone.Send("type edit_username sipho.dlamini@mail.example");
            phone.Send("type edit_secret Sipho2024");
            phone.Send("tap button");
            Until(phone, "welcome_next");
            phone.Send("tap welcome_next");
            phone.Send("tap tabLayoutTextView#2");
            Until(phone, button);
            phone.Send("tap " + button);
            Until(phone, "command_centre_item_name");
            return phone;
        }

        /// <summary>The screen once it shows the texts: the app's background loads may finish after the phone is idle.</summary>
        static string Until(Phone phone, params string[] texts)
        {
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (!texts.All(phone.Screen.Contains) && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(200);
                phone.Send("screen");
            }
            return phone.Screen;
        }

        [Fact]
        public void AProductsCommandCentreListsWhatItsFeasibilityAndEligibleBundlesOffer()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server, "manageLabelButton");

            var manage = phone.Screen;
            Assert.Contains("CommandCentreManageFragment", manage);
            Assert.Contains("\"Transfer Airtime\"", manage);
            Assert.Contains("\"Protect Your Mobile Number\"", manage);
            Assert.DoesNotContain("\"Manage Multi-SIM\"", manage);

            var topUp = phone.Send("tap android:text1");
            Assert.Contains("\"Data Bundles\"", topUp);
            Assert.Contains("\"SMS/MMS Bundles\"", topUp);
            Assert.Contains("\"Emergency Top Up\"", topUp);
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
            Assert.Contains("You do not have enough airtime to buy the 250MB Daily bundle. Your airtime balance is R12.75.", refused);

            phone.Send("tap retry_button");
            phone.Send("tap spinner_item#5");
            phone.Send("tap data_bundle_next");
            Assert.Contains("50MB Daily", phone.Screen);
            var bought = phone.Send("tap continue_button");
            Assert.Contains("You have successfully purchased a 50MB Daily bundle!", bought);
            Assert.Contains("airtime R7.75, data 550 MB", server.ConsoleLine("Bundle DATA-D-50 bought.*"));
        }

        [Fact]
        public void AVoucherIsLoadedOnceAndItsFieldsAreChecked()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server);

            phone.Send("tap command_centre_item_name#5");
            Assert.Contains("Voucher PIN can't be empty", phone.Send("tap NextButton"));

            phone.Send("type MobileNumberEditText 0731112222");
            phone.Send("type VoucherEditText 1234567890123456");
            Assert.Contains("You have redeemed a voucher for 0731112222.", phone.Send("tap NextButton"));
            Assert.Contains("airtime R62.75", server.ConsoleLine("Voucher 1234567890123456 redeemed.*"));

            phone.Send("tap CancelButton");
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
            Assert.Contains("You cannot transfer R50.00: your airtime balance is R12.75.", phone.Send("tap transfer_airtime_button"));

            phone.Send("tap defaultButton");
            phone.Send("tap spinner_item#2");
            Assert.Contains("TransferAirtimeOTPFragment", phone.Send("tap transfer_airtime_button"));
            var otp = server.OtpFor("0731112222");

            phone.Send("type transfer_airtime_otp " + (otp == "000000" ? "111111" : "000000"));
            Assert.Contains("TransferAirtimeFailureFragment", phone.Send("tap transfer_airtime_otp_continue"));

            phone.Send("back");
            phone.Send("type transfer_airtime_otp " + otp);
            Assert.Contains("TransferAirtimeSuccessFragment", phone.Send("tap transfer_airtime_otp_continue"));
            Assert.Contains("from 0731112222 (R2.75) to 0839876543 (R10.00)", server.ConsoleLine("Airtime R10.00 moved.*"));
        }
    }
}
