using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using AutoMapper;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using Xunit;
using ZentaNo.Droid;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.ViewModels;

namespace ZentaNo.Tests
{
    /// <summary>The start and the access jobs, against the backend stand-in.</summary>
    public class AccessTests
    {
        [Fact]
        public void StartShowsTheLoginScreenAndASubscriberLogsInToTheLoggedInTab()
        {
            // Both objects are disposed when the method ends; each test builds its own server and
            // app.
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            // With no on-net number and no newer version configured, the app starts logged out on
            // the login fragment.
            Assert.Contains("LoggedOutTabActivity", phone.Screen);
            Assert.Contains("LoginFragment", phone.Screen);

            // type fills an edit field by its view id; tapping button sends the login, and the
            // welcome screen greets by first name.
            phone.Send("type edit_username thandi.mokoena@mail.example");
            phone.Send("type edit_secret Prirodex123");
            var welcome = phone.Send("tap button");
            Assert.Contains("Thandi", welcome);

            // welcome_next leaves the welcome screen for the logged-in tab.
            var tab = phone.Send("tap welcome_next");
            Assert.Contains("LoggedInTabActivity", tab);
        }

        [Fact]
        public void ARememberedSubscriberStartsLoggedIn()
        {
            using var server = new PrirodexServer();
            // The storage outlives the first Phone, so the second Phone starts with whatever the
            // first one kept.
            var storage = Phone.NewStorage();
            using (var phone = new Phone(server, storage))
            {
                phone.Send("type edit_username sipho.dlamini@mail.example");
                phone.Send("type edit_secret Sipho2024");
                // remember_me is ticked before the login is sent, so that the login is kept in the
                // storage.
                phone.Send("tap remember_me");
                phone.Send("tap button");
                Assert.Contains("LoggedInTabActivity", phone.Send("tap welcome_next"));
            }

            // A new Phone on the same server and storage is a fresh app start; it must open
            // straight into the logged-in tab with the subscriber's name.
            using var again = new Phone(server, storage);
            Assert.Contains("LoggedInTabActivity", again.Screen);
            Assert.Contains("Sipho", again.Screen);
        }

        [Fact]
        public void AWrongPasswordShowsTheServersRefusalOnTheLoginScreen()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            phone.Send("type edit_username thandi.mokoena@mail.example");
            phone.Send("type edit_secret NotHerPassword1");
            // The server's refusal text is shown while the app stays on the logged-out tab.
            var screen = phone.Send("tap button");

            Assert.Contains("The username or password entered is incorrect", screen);
            Assert.Contains("LoggedOutTabActivity", screen);
        }

        [Fact]
        public async Task RegisteringWithTheOtpTheServerSentLetsTheNewSubscriberLogIn()
        {
            using var server = new PrirodexServer();
            // InProcessApp runs the app's core against the server without screens, so its managers
            // are resolved from the MvvmCross container.
            using var app = new InProcessApp(server);
            var accounts = Mvx.Resolve<IUserAccountManager>();

            // The server sends a registration code to the cellphone number passed here; the same
            // number is later given to OtpFor.
            await accounts.GetRegistrationOTPAsync("nomsa.khumalo@mail.example", "Nomsa", "Khumalo", "Passport", "B7654321", "Nomsa2024",
                false, "0827778888", true, "test");
            // A made-up code must fail before the real one is used; ThrowsAnyAsync accepts any
            // exception type.
            await Assert.ThrowsAnyAsync<Exception>(() => accounts.VerifyRegistrationOTPAsync("000000", "nomsa.khumalo@mail.example", "test"));
            await accounts.VerifyRegistrationOTPAsync(server.OtpFor("0827778888"), "nomsa.khumalo@mail.example", "test");
            // The login uses the password given at registration, so it only passes if verification
            // created the profile.
            await accounts.LoginAsync("nomsa.khumalo@mail.example", "Nomsa2024", "test");

            Assert.True(Mvx.Resolve<ISettingsManager>().IsLoggedIn());
        }

        [Fact]
        public void AForgottenPasswordIsResetWithTheOtpAndTheNewOneLogsIn()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            // The forgotten-password flow goes through four fragments: email, one-time PIN, new
            // password, and continue.
            phone.Send("tap forgot_password");
            phone.Send("type fp1_email thandi.mokoena@mail.example");
            phone.Send("tap fp1_reset");
            phone.Send("type fp2_otp 000000");
            // A wrong code opens a message; defaultButton dismisses it so the same step can be
            // tried again.
            Assert.Contains("The one-time PIN you entered is incorrect", phone.Send("tap fp2_submit"));
            phone.Send("tap defaultButton");
            // The code goes to the cellphone number on the profile of the email typed in step 1.
            phone.Send("type fp2_otp " + server.OtpFor("0821234567"));
            phone.Send("tap fp2_submit");
            phone.Send("type fp3_password Newpass123");
            phone.Send("type fp3_confirm Newpass123");
            Assert.Contains("successfully reset", phone.Send("tap fp3_set"));

            // Continuing after the reset logs in with the new password, so the welcome greeting
            // appears.
            Assert.Contains("Hi Thandi", phone.Send("tap fp4_continue"));
        }

        [Fact]
        public void AThirdWrongPasswordLocksTheAccountAndUnlockLeadsToResettingThePassword()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            // The username is typed once and stays in its field across the attempts.
            phone.Send("type edit_username sipho.dlamini@mail.example");
            // The first two wrong passwords are each refused and their message dismissed with
            // defaultButton; the third one locks the account.
            foreach (var wrong in new[] { "Wrong1234", "Wrong1235" })
            {
                phone.Send("type edit_secret " + wrong);
                phone.Send("tap button");
                phone.Send("tap defaultButton");
            }
            phone.Send("type edit_secret Wrong1236");
            Assert.Contains("we have locked your Prirodex account", phone.Send("tap button"));
            // whiteButton dismisses the lock message without leaving the login screen.
            phone.Send("tap whiteButton");

            // Once the account is locked, even the right password gets the lock message, and
            // greenButton on that message opens step 1 of the forgotten-password flow.
            phone.Send("type edit_secret Sipho2024");
            Assert.Contains("we have locked your Prirodex account", phone.Send("tap button"));
            Assert.Contains("ForgottenPasswordStep1Fragment", phone.Send("tap greenButton"));
        }

        [Fact]
        public void RegisteringOnThePhoneWithTheOtpLogsTheNewSubscriberInToLinkAccounts()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            phone.Send("tap register_button");
            phone.Send("tap reg_continue");
            // After an ID type is picked, the ID-type prompt is gone while the prompts for other
            // empty fields remain.
            var picked = phone.Send("tap spinner_item#3");
            Assert.Contains("* Remember the password!", picked);
            Assert.DoesNotContain("* What's your ID type?", picked);
            foreach (var field in new[] { "reg_email", "reg_confirm_email" })
                phone.Send("type " + field + " thandi.mokoena@mail.example");
            phone.Send("type reg_firstname Nomsa");
            phone.Send("type reg_surname Khumalo");
            phone.Send("type reg_id_number B7654321");
            phone.Send("type reg_password Nomsa2024");
            phone.Send("type reg_confirm_password Nomsa2024");
            phone.Send("type reg_cellphone 0827778888");
            // The first email already has a profile on the server, so continuing is refused; after
            // dismissing, both email fields are retyped with an unused address.
            Assert.Contains("A profile with this email address already exists", phone.Send("tap reg_continue"));
            phone.Send("tap defaultButton");
            foreach (var field in new[] { "reg_email", "reg_confirm_email" })
                phone.Send("type " + field + " nomsa.khumalo@mail.example");
            phone.Send("tap reg_continue");

            phone.Send("type reg_otp 111111");
            Assert.Contains("The one-time PIN you entered is incorrect", phone.Send("tap reg_submit"));
            phone.Send("tap defaultButton");
            phone.Send("type reg_otp " + server.OtpFor("0827778888"));
            // The right code registers the new subscriber and logs her in, landing on step 1 of
            // linking accounts.
            Assert.Contains("LinkAccountStep1Fragment", phone.Send("tap reg_submit"));
        }

        [Fact]
        public void AForgottenUsernameIsSentToTheProfileOfTheIdNumberAndAnUnknownIdIsRefused()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            // First an ID number the server does not know is refused; after dismissing, another ID
            // type and a seeded ID number are entered.
            phone.Send("tap forgot_username");
            phone.Send("tap spinner_item#3");
            phone.Send("type fc_id_number Z9999999");
            Assert.Contains("We could not find a profile with this ID number", phone.Send("tap fc_send"));
            phone.Send("tap defaultButton");

            phone.Send("tap spinner_item#2");
            phone.Send("type fc_id_number 8501015800088");
            // The screen shows the address masked after its first two characters, while the
            // server's console shows the full address it mailed.
            Assert.Contains("Your credentials have been sent to th************@mail.example", phone.Send("tap fc_send"));
            Assert.NotEmpty(server.ConsoleLine("Email to thandi.mokoena@mail.example: your Prirodex username is"));
            phone.Send("tap fcs_continue");
            // back from the success screen returns to the logged-out tab.
            Assert.Contains("==== LoggedOutTabActivity", phone.Send("back"));
        }

        [Fact]
        public void ANewerAppVersionAsksForTheUpdateWhichOnlyAForcedOneDoesNotLetTheUserSkip()
        {
            // The server options set a newer app version; with --force-upgrade the update screen
            // has no continue button.
            using (var forcing = new PrirodexServer("--app-version", "2.0", "--force-upgrade"))
            using (var phone = new Phone(forcing))
            {
                Assert.Contains("Version 2.0 of the Prirodex app is out.", phone.Screen);
                Assert.DoesNotContain("update_required_continue", phone.Screen);
            }

            using var server = new PrirodexServer("--app-version", "2.0");
            using var again = new Phone(server);
            // Without forcing, the update button opens the store page outside the app, which the
            // harness reports as an intent, and continue goes on to the login.
            Assert.Contains("opened outside the app: android.intent.action.VIEW https://play.google.com/store/apps/details?id=", again.Send("tap UpdateAppBtn"));
            Assert.Contains("LoginFragment", again.Send("tap update_required_continue"));
        }

        [Fact]
        public void OnThePrirodexNetworkAnUnprotectedNumberUsesTheAppWithoutLoginAndAProtectedOneLogsIn()
        {
            // --onnet gives the number the phone is on-net as. The first number is unprotected, so
            // the app opens its on-net tab on the dashboard without a login, and the side menu's
            // title shows the number.
            using (var server = new PrirodexServer("--onnet", "0731112222"))
            using (var phone = new Phone(server))
            {
                Assert.Contains("ONNETTabActivity", phone.Screen);
                Assert.Contains("DashboardFragment", phone.Screen);
                Assert.Contains("menuTitle  PrirodexTextView  \"0731112222\"", phone.Send("tap home"));
            }

            // The second number is protected, so the on-net check still leads to the login screen.
            using var protectedServer = new PrirodexServer("--onnet", "0839876543");
            using var again = new Phone(protectedServer);
            Assert.Contains("LoginFragment", again.Screen);
        }

        [Fact]
        public void ChangingThePasswordFromTheSideMenuChecksTheCurrentOneAndKeepsTheNewOne()
        {
            using var server = new PrirodexServer();
            using (var phone = new Phone(server))
            {
                phone.Send("type edit_username thandi.mokoena@mail.example");
                phone.Send("type edit_secret Prirodex123");
                phone.Send("tap button");
                phone.Send("tap welcome_next");
                phone.Send("tap home");
                phone.Send("tap navChangePassword");
                // All three fields are filled once; after the refusal is dismissed only the
                // current password is retyped, and the new and confirm fields keep their values.
                phone.Send("type cp_current Wrong12345");
                phone.Send("type cp_new Newpass123");
                phone.Send("type cp_confirm Newpass123");
                Assert.Contains("Your current password is incorrect.", phone.Send("tap cp_change"));
                phone.Send("tap defaultButton");
                phone.Send("type cp_current Prirodex123");
                Assert.Contains("Your password has been changed.", phone.Send("tap cp_change"));
            }

            // A fresh Phone on the same server logs in with the new password, so the change was
            // kept by the server and not only by the app.
            using var again = new Phone(server);
            again.Send("type edit_username thandi.mokoena@mail.example");
            again.Send("type edit_secret Newpass123");
            Assert.Contains("Hi Thandi", again.Send("tap button"));
        }

        [Fact]
        public void LoggingOutFromTheSideMenuBringsTheLoginScreenAndForgetsTheRememberedLogin()
        {
            using var server = new PrirodexServer();
            var storage = Phone.NewStorage();
            using (var phone = new Phone(server, storage))
            {
                phone.Send("type edit_username sipho.dlamini@mail.example");
                phone.Send("type edit_secret Sipho2024");
                phone.Send("tap remember_me");
                phone.Send("tap button");
                phone.Send("tap welcome_next");
                phone.Send("tap home");
                Assert.Contains("LoginFragment", phone.Send("tap navLogout"));
            }

            using var again = new Phone(server, storage);
            Assert.Contains("LoginFragment", again.Screen);
        }

        [Fact]
        public void ACallWithASessionTheRestartedBackendNoLongerKnowsTakesTheSessionExpiredPathToTheLoginScreen()
        {
            // Not in a using statement, because this server is disposed halfway through; its port
            // is read so the replacement can listen at the same address the app calls.
            var first = new PrirodexServer();
            var port = new Uri(first.Url).Port.ToString();
            using var phone = new Phone(first);
            phone.Send("type edit_username thandi.mokoena@mail.example");
            phone.Send("type edit_secret Prirodex123");
            phone.Send("tap button");
            phone.Send("tap welcome_next");
            phone.Send("tap home");
            phone.Send("tap navChangePassword");
            phone.Send("type cp_current Prirodex123");
            phone.Send("type cp_new Newpass123");
            phone.Send("type cp_confirm Newpass123");
            // The change form is filled before the first server is disposed, so the final tap
            // reaches a server that has no record of the session.
            first.Dispose();

            using var restarted = new PrirodexServer(port);
            // The app treats the rejected session as expired and returns to the login screen with
            // that message.
            var screen = phone.Send("tap cp_change");
            Assert.Contains("Your session has expired", screen);
            Assert.Contains("LoginFragment", screen);
        }

        [Fact]
        public void DeregisteringFromTheSideMenuRemovesTheProfileWhoseLoginIsThenRefused()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            phone.Send("type edit_username sipho.dlamini@mail.example");
            phone.Send("type edit_secret Sipho2024");
            phone.Send("tap button");
            phone.Send("tap welcome_next");
            phone.Send("tap home");
            // deregister_button removes the profile on the server and logs the app out; the
            // server's console line confirms the removal.
            phone.Send("tap navDeregister");
            Assert.Contains("LoginFragment", phone.Send("tap deregister_button"));
            Assert.NotEmpty(server.ConsoleLine("Profile sipho.dlamini@mail.example deregistered"));

            // Logging in again with the old details is now refused like any wrong password.
            phone.Send("type edit_username sipho.dlamini@mail.example");
            phone.Send("type edit_secret Sipho2024");
            Assert.Contains("The username or password entered is incorrect", phone.Send("tap button"));
        }

        [Fact]
        public void ASubscriberWithNoAccountsLinksHerMobileWithTheOtpAndItShowsAmongHerProducts()
        {
            using var server = new PrirodexServer();
            // The helper leaves a second app start, logged in from storage, on step 1 of linking
            // accounts.
            using var phone = LeratoStartingAgainAfterHerFirstLogin(server);
            Assert.Contains("LinkAccountStep1Fragment", phone.Screen);
            phone.Send("tap link_account_continue");
            // This product type shows the mobile number field. The first continue has no ID type
            // and no accepted terms, so both prompts appear.
            phone.Send("tap spinner_item#2");
            phone.Send("type link2_mobile 0845556666");
            phone.Send("type link2_id_number A12345678");
            phone.Send("type link2_friendly_name Lerato phone");
            var refused = phone.Send("tap link2_continue");
            Assert.Contains("link2_terms_error  PrirodexTextView  \"* You need to accept the Terms and Conditions\"", refused);
            Assert.Contains("What's your ID type?", refused);
            phone.Send("tap spinner_item#8");
            phone.Send("tap link2_terms");
            phone.Send("tap link2_continue");
            phone.Send("type link3_otp 000000");
            Assert.Contains("The one-time PIN you entered is incorrect", phone.Send("tap link3_submit"));
            phone.Send("tap defaultButton");
            // The code is the one the server sent to the number being linked; once it is accepted,
            // the linked item shows that number.
            phone.Send("type link3_otp " + server.OtpFor("0845556666"));
            Assert.Contains("link_item_number  PrirodexTextView  \"0845556666\"", phone.Send("tap link3_submit"));
            phone.Send("tap link4_continue");
            // The dashboard loads in the background, so DashboardTests.Until keeps looking until
            // the friendly name appears.
            Assert.Contains("\"Lerato phone\"", DashboardTests.Until(phone, "\"Lerato phone\""));
        }

        [Fact]
        public void NotMyAccountLogsAnUnlinkCaseWhoseReferenceTheAppShows()
        {
            using var server = new PrirodexServer();
            using var phone = LeratoStartingAgainAfterHerFirstLogin(server);
            phone.Send("tap link_account_continue");
            // This product type shows the home landline and account number fields, and the ID type
            // is picked as well before the terms are accepted.
            phone.Send("tap spinner_item#4");
            phone.Send("tap spinner_item#8");
            phone.Send("type link2_home_landline 0214441234");
            phone.Send("type link2_home_account 4004441234");
            phone.Send("type link2_id_number A12345678");
            phone.Send("type link2_friendly_name Home");
            phone.Send("tap link2_terms");
            phone.Send("tap link2_continue");
            // android:text1#2 taps an item of the list shown after linking, which opens the item
            // with its not-mine action.
            phone.Send("tap android:text1#2");
            Assert.Contains("Please confirm that 0214441234 is not your account", phone.Send("tap link_item_not_mine"));

            // If the text does not match, Groups[1].Value is empty and the StartsWith check fails.
            var reference = Regex.Match(phone.Send("tap requestRemoval_button"), @"Case reference number: (CAS-\d+)").Groups[1].Value;
            Assert.StartsWith("CAS-", reference);
            // The server console records the same reference against its unlink case type.
            Assert.NotEmpty(server.ConsoleLine("Case " + reference + " logged for CRMC-100003: Un-link a contact from a customer"));
        }


        [Fact]
        public async Task CasesAndLinksFollowTheBackendsRecordsAndRefuseWhatTheyDoNotMatch()
        {
            using var server = new PrirodexServer();
            using var app = new InProcessApp(server);
            await Mvx.Resolve<IUserAccountManager>().LoginAsync("thandi.mokoena@mail.example", "Prirodex123", "test");
            var cases = Mvx.Resolve<ICaseManager>();
            var orders = Mvx.Resolve<IOrdersManager>();

            // The first case and the ticket use the logged-in subscriber's account and number. The
            // second case and the second ticket use ones the server does not match to her, so each
            // is refused with a WebServiceException.
            var reference = await cases.CreateCaseAsync(CaseType.BillingDispute, "CRMC-100001", "CMSS", "test", null, "Charged twice", "Please call back");
            var ticket = await cases.CreateTicketAsync("0821234567", "0821234567", "thandi.mokoena@mail.example", "test", "Roaming charges");
            await Assert.ThrowsAsync<WebServiceException>(() => cases.CreateCaseAsync(CaseType.BillingDispute, "CRMC-100002", "IN", "test"));
            await Assert.ThrowsAsync<WebServiceException>(() => cases.CreateTicketAsync("0731112222", "0731112222", "", "test", "Not hers"));

            // Cases looked up by the subscriber's ID number over the last year include both the
            // new case and the ticket.
            var byId = await orders.GetCustomerCasesDetailFromIdAsync("8501015800088", "test", DateTime.Now.AddYears(-1), DateTime.Now);
            var logged = byId.Cases.Single(c => c.CaseReference == reference);
            // The title comes from CaseType.BillingDispute, and the notes are the two text
            // arguments joined by Environment.NewLine.
            Assert.Equal("Lodge a billing dispute", logged.CaseTitle);
            Assert.Equal("Charged twice" + Environment.NewLine + "Please call back", logged.LogNotes);
            // Assert.Same compares references, so the status must be the shared
            // TrackingItemStatus.Logged instance.
            Assert.Same(TrackingItemStatus.Logged, logged.Status);
            Assert.Contains(byId.Cases, c => c.CaseReference == ticket);
            // Other lookups return only what the server holds: another number's single seeded
            // case, no cases for an unknown ID, and one order.
            Assert.Equal(new[] { "CAS-100002" }, (await orders.GetCustomerCasesDetailFromMsisdnAsync("0117654321", "test")).Cases.Select(c => c.CaseReference));
            Assert.Empty((await orders.GetCustomerCasesDetailFromIdAsync("9006150123089", "test")).Cases);
            Assert.Equal("ORD-300001", (await orders.GetCustomerOrdersDetailsAsync("8501015800088", "test")).OrderDetails.Single().OrderNumber);

            var accounts = Mvx.Resolve<IUserAccountManager>();
            // Each refused link gets one detail wrong, and the message names that detail: the ID
            // number, the account number, then the business registration number.
            var wrongId = await Assert.ThrowsAsync<WebServiceException>(() => accounts.LinkAccountFixedLineAsync("thandi.mokoena@mail.example", "SA ID", "8501015800088", "0214441234", "4004441234", "Home", "test"));
            Assert.Equal("The ID number does not match the account holder's.", wrongId.Message);
            var wrongAccount = await Assert.ThrowsAsync<WebServiceException>(() => accounts.LinkAccountBusinessFixedLineAsync("thandi.mokoena@mail.example", "Passport", "A12345678", "4004441234", "0117778888", "2019/123456/07", "Studio", "test"));
            Assert.Equal("The account number does not match this number's account.", wrongAccount.Message);
            var wrongRegistration = await Assert.ThrowsAsync<WebServiceException>(() => accounts.LinkAccountBusinessFixedLineAsync("thandi.mokoena@mail.example", "Passport", "A12345678", "4007778888", "0117778888", "2000/000000/07", "Studio", "test"));
            Assert.Equal("The business registration number does not match the account's.", wrongRegistration.Message);
            // With every detail matching, the link succeeds, and the service comes back with its
            // friendly name and maps to a business account through AutoMapper.
            await accounts.LinkAccountBusinessFixedLineAsync("thandi.mokoena@mail.example", "Passport", "A12345678", "4007778888", "0117778888", "2019/123456/07", "Studio", "test");
            var studio = (await accounts.GetAssociatedServicesAsync("test")).Single(s => s.ServiceNumber == "0117778888");
            Assert.Equal("Studio", studio.FriendlyName);
            Assert.Equal(AccountType.Business, Mapper.Map<LinkAccountItemViewModel>(studio).AccountType);
        }

        /// <summary>
        /// Lerato (no accounts yet) logs in remembered and passes the welcome screen; the app started again logs her in
        /// and offers to link accounts. (Right after the welcome screen the link step is lost, as on a real phone: Welcome's
        /// NextCommand shows it in Welcome's own GenericContainerActivity, still on top, which the LoggedInTab's ClearTask closes.)
        /// </summary>
        static Phone LeratoStartingAgainAfterHerFirstLogin(PrirodexServer server)
        {
            var storage = Phone.NewStorage();
            // The first Phone is disposed before the second one is made, so the second is a fresh
            // start from what the storage kept.
            using (var first = new Phone(server, storage))
            {
                first.Send("type edit_username lerato.nkosi@mail.example");
                first.Send("type edit_secret Lerato2024");
                first.Send("tap remember_me");
                first.Send("tap button");
                first.Send("tap welcome_next");
            }
            // The caller owns and disposes the returned Phone.
            return new Phone(server, storage);
        }
    }
}
