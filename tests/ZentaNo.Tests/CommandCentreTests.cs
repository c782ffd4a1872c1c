using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The Command Centre and top-up jobs (J20, J31 airtime, J34-J37, J12), against the backend stand-in.</summary>
    public class CommandCentreTests
    {
        /// <summary>Logs Sipho (prepaid, R12.75 airtime) in and opens his phone's Command Centre from the Products tab.</summary>
        static Phone CommandCentre(PrirodexServer server, string button = "topupLabelButton")
        {
            var phone = DashboardTests.LoggedIn(server, "sipho.dlamini@mail.example", "Sipho2024");
            phone.Send("tap tabLayoutTextView#2");
            DashboardTests.Until(phone, button);
            phone.Send("tap " + button);
            DashboardTests.Until(phone, "command_centre_item_name");
            return phone;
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
    
        [Fact]
        public void DataIsTransferredFromWhatTheDonorHasAndTooMuchShowsTheFailureScreen()
        {
            using var server = new PrirodexServer();
            using var phone = CommandCentre(server, "manageLabelButton");

            phone.Send("tap command_centre_item_name#2");
            Assert.Contains("Mobile Number can't be empty", phone.Send("tap transfer_data_step1_button"));
            phone.Send("type transfer_data_step1_mobile_number 0839876543");
            phone.Send("tap transfer_data_step1_button");
            Assert.Contains("\"500 MB\"", phone.Send("tap spinner_item#2"));
            Assert.DoesNotContain("\"1024 MB\"", phone.Screen);

            phone.Send("tap spinner_item#7");
            Assert.Contains("TransferDataSuccesPopup", phone.Send("tap transfer_data_button"));
            Assert.Contains("from 0731112222 (250) to 0839876543 (10490)", server.ConsoleLine("Data 250 MB moved.*"));

            phone.Send("tap transferAirtimeResultCancelButton");
            phone.Send("tap spinner_item#8");
            Assert.Contains("TransferDataFailureFragment", phone.Send("tap transfer_data_button"));
        }
    }
}
