/*
 * Drives the app's Command Centre screens through a Phone connected to a new PrirodexServer. Each
 * test gets its own server and phone, and both are disposed by using. Each test goes through
 * OpenCommandCentre, or through OpenMoveLine, which builds on it, to log in and reach the Manage
 * or subscription page. It then sends text commands such as "type", "tap" and "back" and checks
 * the screen dump each command returns. Some results are also matched against lines the server
 * writes to its console, which ConsoleLine returns as the text its pattern matched. An id with a
 * "#N" suffix addresses the Nth element sharing that id on screen.
 */
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The Command Centre's manage and subscription items on the phone, against the backend stand-in.</summary>
    public class CommandCentreManageTests
    {
        // Logs a subscriber in (Thandi unless named) and opens the Command Centre of the mobile (Manage page unless named)
        // from the Products tab.
        static Phone OpenCommandCentre(PrirodexServer server, string page = "manageLabelButton",
            string username = "thandi.mokoena@mail.example", string password = "Prirodex123")
        {
            // The phone is returned unowned here; each caller disposes it with its own using.
            var phone = new Phone(server);
            phone.Send("type edit_username " + username);
            phone.Send("type edit_secret " + password);
            phone.Send("tap button");
            phone.Send("tap welcome_next");
            // The second tab is the Products tab, and its dump must name the page button before it
            // is tapped; passing the dump as the assertion message shows what was on screen if it
            // is missing.
            var products = phone.Send("tap tabLayoutTextView#2");
            Assert.True(products.Contains(page), products);
            // Failing here, if the container activity did not open, keeps a broken login or
            // navigation from surfacing as a confusing failure in a later step.
            Assert.Contains("CommandCentreContainerActivity", phone.Send("tap " + page));
            return phone;
        }

        [Fact]
        public void APermanentSpendLimitIsConfirmedAndShowsWhenTheScreenOpensAgain()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server);
            // The first item shows the stored permanent limit as 250 before any change, so seeing
            // 500 at the end proves the new value was saved, not just displayed.
            Assert.Contains("spend_limit_permanent  PrirodexTextView  \"250\"", phone.Send("tap command_centre_item_name"));

            // Set is tried before the terms box is ticked, so the refusal for unaccepted terms is
            // checked first.
            Assert.Contains("You need to accept the Terms and Conditions", phone.Send("tap spend_limit_set"));
            phone.Send("tap spend_limit_permanent_choice");
            phone.Send("tap spinner_item#5");
            phone.Send("tap spend_limit_terms");
            // The confirmation screen must echo 500, the amount picked from the spinner, before
            // the change is sent with spend_limit_confirm.
            Assert.Contains("spend_limit_confirm_amount  PrirodexTextView  \"500\"", phone.Send("tap spend_limit_set"));
            Assert.Contains("SetSpendLimitSuccessFragment", phone.Send("tap spend_limit_confirm"));

            // Closing the success screen returns to the manage list, so reopening the item reads
            // the limit back afresh.
            Assert.Contains("CommandCentreManageFragment", phone.Send("tap spend_limit_success_close"));
            Assert.Contains("spend_limit_permanent  PrirodexTextView  \"500\"", phone.Send("tap command_centre_item_name"));
        }

        [Fact]
        public void TheOutOfBundleBehaviourChangesAndShowsWhenTheScreenOpensAgain()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server);
            // The eighth item opens with the always-redirect choice, so the later "Never
            // re-direct" text can only come from the saved change.
            Assert.Contains("Always re-direct service to OOB page", phone.Send("tap command_centre_item_name#8"));

            phone.Send("tap oob_no_redirect");
            Assert.Contains("OutOfBundleSuccessFragment", phone.Send("tap oob_save"));
            // Going back leaves the success screen so the item can be reopened from the list.
            phone.Send("back");
            Assert.Contains("Never re-direct", phone.Send("tap command_centre_item_name#8"));
        }

        [Fact]
        public void AContentServiceIsAcceptedAnotherOptedOutAndTheListShowsIt()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server, "subscriptionLabletButton");
            // The subscription page's first item lists content services, and the first one starts
            // as Pending.
            Assert.Contains("content_service_status  PrirodexTextView  \"Pending\"", phone.Send("tap command_centre_item_name"));

            phone.Send("tap content_service_accept");
            // Confirming in the popup must both show the success text and already update that
            // service's status to Active on the same screen.
            var accepted = phone.Send("tap accept_yes");
            Assert.Contains("Successfully, Accepted the service!", accepted);
            Assert.Contains("content_service_status  PrirodexTextView  \"Active\"", accepted);

            // The popup is dismissed before the second service's opt-out button (#2) is tapped and
            // confirmed with cancel_yes.
            phone.Send("tap defaultButton");
            phone.Send("tap content_service_opt_out#2");
            var optedOut = phone.Send("tap cancel_yes");
            // After the opt-out, the service's name must be gone from the list. The console is
            // then read for the server's unsubscribe line, tying the screen change to a backend
            // call.
            Assert.DoesNotContain("Soccer Alerts", optedOut);
            server.ConsoleLine("unsubscribed from Soccer Alerts");
        }

        [Fact]
        public void ThePukIsShownForTheRightPasswordOnly()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server);
            phone.Send("tap command_centre_item_name#4");
            // Order matters: an empty password is checked first, then a wrong one, then the login
            // password, each on the same screen.
            Assert.Contains("Password can't be empty", phone.Send("tap puk_show"));

            phone.Send("type puk_password NotMyPassword");
            Assert.Contains("The password you entered is incorrect.", phone.Send("tap puk_show"));
            // The error popup must be dismissed before the field can be typed into again.
            phone.Send("tap defaultButton");
            phone.Send("type puk_password Prirodex123");
            // Only the account's own login password reveals the PUK number.
            Assert.Contains("puk_number  PrirodexTextView  \"48213759\"", phone.Send("tap puk_show"));
        }

        [Fact]
        public void DeviceDetailsShowTheImeiMakeAndModel()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server, "subscriptionLabletButton");
            // The quotes around each expected value make it match only a whole field value, not
            // part of a longer text.
            var screen = phone.Send("tap command_centre_item_name#3");
            Assert.Contains("\"356938035643809\"", screen);
            Assert.Contains("\"Samsung Galaxy S9\"", screen);
        }

        [Fact]
        public void BlacklistingADeviceAndItsSimLogsACaseForEachAndShowsTheirNumbers()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server);
            phone.Send("tap command_centre_item_name#5");
            // Tapping without a reason picked gives the validation message instead of logging
            // anything.
            Assert.Contains("Please select a reason for blacklisting.", phone.Send("tap blacklist_button"));

            // Both the device and the SIM boxes are ticked, so one request must log two cases.
            phone.Send("tap blacklist_device");
            phone.Send("tap blacklist_sim");
            phone.Send("tap spinner_item#3");
            phone.Send("type blacklist_contact_number 0821234567");
            var done = phone.Send("tap blacklist_button");
            // Within this fresh server the device case takes CAS-100003 and the SIM case
            // CAS-100004, so the device case is created first.
            Assert.Contains("Blacklist SIM create case: 'CAS-100004'", done);
            Assert.Contains("Blacklist Device create case: 'CAS-100003'", done);
            // The absence of any "Please select a" text shows no validation step fired on the
            // successful request.
            Assert.DoesNotContain("Please select a", done);
        }

        [Fact]
        public void AnUpgradeRequestLogsACaseAndShowsItsReference()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server, "subscriptionLabletButton");
            var upgrade = phone.Send("tap command_centre_item_name#2");
            // Requesting without a contact number prompts for one before any case is logged.
            Assert.Contains("upgrade_months_complete", upgrade);
            Assert.Contains("How can we get hold of you", phone.Send("tap upgrade_request"));

            phone.Send("type upgrade_contact_number 0821234567");
            var done = phone.Send("tap upgrade_request");
            Assert.Contains("UpgradeStep2Fragment", done);
            // The case number is not fixed in the test. The lookahead keeps " logged" out of the
            // match, so ConsoleLine yields just "CAS-" and its digits, which must then appear on
            // the step-2 screen.
            Assert.Contains(server.ConsoleLine(@"CAS-\d+(?= logged)"), done);
        }

        [Fact]
        public void ANewPrimarySimIsSetAndShowsWhenTheScreenOpensAgain()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server);
            phone.Send("tap command_centre_item_name#6");
            // Setting without a SIM chosen gives the validation message.
            Assert.Contains("Please select a primary SIM number.", phone.Send("tap multisim_set_primary"));

            phone.Send("tap spinner_item#3");
            phone.Send("tap multisim_set_primary");
            // The confirmation popup is dismissed and the screen left, so reopening the sixth item
            // reads the primary SIM from the server again.
            phone.Send("tap defaultButton");
            phone.Send("back");
            Assert.Contains("multisim_primary  PrirodexTextView  \"0821234568\"", phone.Send("tap command_centre_item_name#6"));
        }

        [Fact]
        public void RoamingShowsTheProductsStatusAndOpensItsPage()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server);
            // The seventh item shows the product's roaming status. Its "more" button leaves the
            // app with an android.intent.action.VIEW intent, which the phone reports as opened
            // outside the app.
            Assert.Contains("roaming_status  PrirodexTextView  \"Roaming\"", phone.Send("tap command_centre_item_name#7"));
            Assert.Contains("opened outside the app: android.intent.action.VIEW https://www.provider.example/today/help/international-roaming/", phone.Send("tap roaming_more"));
        }

        // Logs Sipho (who has a fibre line) in and opens "Let's Help You Move" from his mobile's Command Centre.
        static Phone OpenMoveLine(PrirodexServer server)
        {
            // For this subscriber the seventh item is the move-line entry rather than roaming, so
            // the same index opens a different screen.
            var phone = OpenCommandCentre(server, username: "sipho.dlamini@mail.example", password: "Sipho2024");
            Assert.Contains("MoveLineStep1Fragment", phone.Send("tap command_centre_item_name#7"));
            return phone;
        }

        [Fact]
        public void ALineMovesToAnAddressFoundOnTheMapWithCoverageAndTheCaseIsShown()
        {
            using var server = new PrirodexServer();
            using var phone = OpenMoveLine(server);
            // Typing part of an address returns matching suggestions; android:text1 then taps the
            // first one.
            Assert.Contains("12 Long Street, Cape Town, South Africa", phone.Send("type address_input long"));
            phone.Send("tap android:text1");
            // The coverage check must show the fibre option already ticked for the chosen address.
            Assert.Contains("coverage_fibre  CheckBox  [x] \"Fibre (100Mbps)\"", phone.Send("tap check_coverage_button"));
            Assert.Contains("move_product  CheckBox  [x] \"0118765432\"", phone.Send("tap move_proceed"));

            // Thirty days ahead keeps the date in the future whatever day the test runs. It is
            // typed as yyyy-MM-dd into the date dialog and confirmed with android:button1.
            var moveDate = System.DateTime.Today.AddDays(30);
            phone.Send("tap dateChanger");
            phone.Send("type android:text1 " + moveDate.ToString("yyyy-MM-dd"));
            phone.Send("tap android:button1");
            // The first request, with no contact number yet, is refused with a prompt. The number
            // and terms are then filled in, and the second tap submits.
            Assert.Contains("How can we get hold of you", phone.Send("tap move_request"));
            phone.Send("type move_contact_number 0731112222");
            phone.Send("tap move_terms");
            Assert.Contains("successfully submitted", phone.Send("tap move_request"));
            var summary = phone.Send("tap move_ok");
            Assert.Contains("MoveLineStep5Fragment", summary);
            // Concatenating moveDate uses DateTime's default, culture-dependent format with a
            // midnight time, so the summary must show the date in exactly that form.
            Assert.Contains("move_summary_date  PrirodexTextView  \"" + moveDate + "\"", summary);
            // The case reference is taken from the server's console line for product CRMC-100002
            // and must appear on the summary.
            Assert.Contains(server.ConsoleLine(@"CAS-\d+(?= logged for CRMC-100002: Request to move)"), summary);
        }

        [Fact]
        public void AnAddressWithoutCoverageIsRefused()
        {
            using var server = new PrirodexServer();
            using var phone = OpenMoveLine(server);
            phone.Send("type address_input karoo");
            phone.Send("tap android:text1");
            // For an address with no coverage, the check stays on step 1 and shows the load error
            // instead of any coverage options.
            var refused = phone.Send("tap check_coverage_button");
            Assert.Contains("MoveLineStep1Fragment", refused);
            Assert.Contains("We are currently encountering a problem retrieving your info.", refused);
        }
    }
}
