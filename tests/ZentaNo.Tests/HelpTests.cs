/*
 * Drives the app's help features through a phone process tied to a fresh backend process per test,
 * sending tap, type and back commands and checking the screen text each command returns. Most
 * tests log in first with LoggedIn. Passing the same storage folder to a second phone lets a later
 * app run see what an earlier run saved. The last test skips the phone and instead runs the app's
 * setup inside the test process, calling the customer service directly. Every phone and server is
 * disposed by its using statement, so each test starts from the backend's initial data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using Xunit;
using ZentaNo.Managers;
using ZentaNo.Services;

namespace ZentaNo.Tests
{
    /// <summary>The help jobs on the phone: web pages, get help, talk to us, inbox, shop.</summary>
    public class HelpTests
    {
        /// <summary>
        /// The phone prints this prefix and then the address whenever the app hands a web page to
        /// another app. Appending the expected address checks both the hand-off and the exact link.
        /// </summary>
        const string Opened = "opened outside the app: android.intent.action.VIEW ";

        /// <summary>
        /// A null storage makes Phone create a new, empty folder, so the app treats it as the first
        /// login on this phone.
        /// </summary>
        static Phone LoggedIn(PrirodexServer server, string storage = null)
        {
            var phone = new Phone(server, storage);
            phone.Send("type edit_username thandi.mokoena@mail.example");
            phone.Send("type edit_secret Prirodex123");
            // The welcome screen shows at the first login on a phone only.
            if (!phone.Send("tap button").Contains("LoggedInTabActivity"))
                Assert.Contains("LoggedInTabActivity", phone.Send("tap welcome_next"));
            // The phone is on LoggedInTabActivity here: either the login tap reached it, or the
            // assertion above it has passed after the welcome screen.
            return phone;
        }

        [Fact]
        public void EachLinkOfTheLoginAndRegisterScreensOpensItsOwnPage()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            // These links are on the logged-out screen, so no login is needed. Because each page
            // opens outside the app, the phone stays where it was, which the check on Screen below
            // confirms.
            Assert.Contains(Opened + "http://www.provider.example/today/storelocator/", phone.Send("tap login_stores"));
            Assert.Contains(Opened + "https://secure.provider.example/today/ucm/", phone.Send("tap login_coverage"));
            Assert.Contains(Opened + "https://community.provider.example/", phone.Send("tap login_community"));
            Assert.Contains(Opened + "https://www.provider.example/today/help/chat-to-an-agent/", phone.Send("tap login_agent"));
            Assert.Contains("LoggedOutTabActivity", phone.Screen);

            // The terms link is only on the register screen, so the test moves there first.
            phone.Send("tap register_button");
            Assert.Contains(Opened + "https://www.provider.example/today/legal/terms-and-conditions/", phone.Send("tap reg_terms"));
        }

        [Fact]
        public void TheHelpTabListsItsItemsAndEachOpensItsPageOrSection()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);

            // Commands name views by the same labels the screen dump shows, where a repeated id
            // carries a #n suffix. Tab 4 is the help tab.
            var help = phone.Send("tap tabLayoutTextView#4");
            Assert.Contains("\"How To Use The App\"", help);
            Assert.Contains("get_help_item_title#10  PrirodexTextView  \"Find A Store\"", help);
            // Some help items open a web page rather than a section of the app.
            Assert.Contains(Opened + "https://assist.provider.example/provider-gethelp/?hh&hf&fs=10#/va/FIXEDLIN3", phone.Send("tap get_help_item_title#3"));

            // Tapping the first item opens its section, whose own first entry is "Dashboard
            // Tutorial".
            Assert.Contains("get_help_item_title  PrirodexTextView  \"Dashboard Tutorial\"", phone.Send("tap get_help_item_title"));
            phone.Send("back");
            // The search narrows the list, so the first item is now the match for "talk", and its
            // detail screen lists SMS third.
            phone.Send("type get_help_search talk");
            var detail = phone.Send("tap get_help_item_title");
            Assert.Contains("GetHelpDetailActivity", detail);
            Assert.Contains("get_help_item_title#3  PrirodexTextView  \"SMS\"", detail);
        }

        [Fact]
        public void TalkToUsFromTheSideMenuOpensTheEmailAndPhonePagesAndTheSmsScreen()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);

            phone.Send("tap home");
            // "home" opens the side menu, where talkToUs is found.
            Assert.Contains("appBarText  PrirodexTextView  \"Talk To Us\"", phone.Send("tap talkToUs"));
            Assert.Contains(Opened + "http://www.provider.example/today/help/personal/email-us/", phone.Send("tap get_help_item_title"));
            Assert.Contains(Opened + "http://www.provider.example/today/help/call-us/", phone.Send("tap get_help_item_title#2"));

            // The third way of contact stays inside the app and opens the SMS screen instead of a
            // web page.
            var sms = phone.Send("tap get_help_item_title#3");
            Assert.Contains("SMSActivity", sms);
            Assert.Contains("CALL ME request to 31236", sms);
            Assert.Contains(Opened + "https://community.provider.example/", phone.Send("tap question2Text"));
        }

        [Fact]
        public void TheInboxShowsTheLastYearsMessagesAndKeepsReadAndArchivedAcrossRestarts()
        {
            using var server = new PrirodexServer();
            // The same folder goes to both logins, so the second app run reads the read and
            // archived state the first one left.
            var storage = Phone.NewStorage();
            // The block disposes the first phone, ending its process, before a second phone starts
            // on the same storage.
            using (var phone = LoggedIn(server, storage))
            {
                // The side menu starts with a count of 3 unread messages.
                Assert.Contains("navInboxCount  PrirodexTextView  \"3\"", phone.Send("tap home"));
                var inbox = phone.Send("tap navInbox");
                Assert.Contains("inbox_message_title  PrirodexTextView  \"Your bill is ready\"", inbox);
                Assert.Contains("\"Welcome to Prirodex Smart 200\"", inbox);
                // A message from outside the period the inbox shows must not be listed.
                Assert.DoesNotContain("Old notice", inbox);

                Assert.Contains("A technician will visit on Friday", phone.Send("tap inbox_message_title#2"));
                // After a message is opened and the user goes back, the list shows a Read status.
                Assert.Contains("inbox_message_status#3  PrirodexTextView  \"Read\"", phone.Send("back"));

                phone.Send("tap EnterArchivingModeButton");
                phone.Send("tap inbox_message_title");
                phone.Send("tap SaveSelectedMessagesButton");
                // Selecting the first message in archive mode and saving it moves it to the
                // archive view.
                Assert.Contains("inbox_archive_title  PrirodexTextView  \"Your bill is ready\"", phone.Send("tap ShowArchiveButton"));
            }

            using var again = LoggedIn(server, storage);
            again.Send("tap home");
            var kept = again.Send("tap navInbox");
            // The archived message stays out of the inbox after the restart, so the read message
            // moves up to position #2.
            Assert.DoesNotContain("Your bill is ready", kept);
            Assert.Contains("inbox_message_status#2  PrirodexTextView  \"Read\"", kept);
            Assert.Contains("inbox_message_title#2  PrirodexTextView  \"Technician appointment\"", kept);

            // Leaving archive mode counts the unread messages again for the side menu: only the welcome is left.
            again.Send("tap EnterArchivingModeButton");
            again.Send("tap ExitArchivingModeButton");
            again.Send("back");
            // Worked count: 3 messages, minus 1 archived, minus 1 read, leaves 1 unread.
            Assert.Contains("navInboxCount  PrirodexTextView  \"1\"", again.Send("tap home"));
        }

        [Fact]
        public void TheShopTabOpensTheDealsPage()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);

            var shop = phone.Send("tap tabLayoutTextView#5");
            Assert.Contains(Opened + "http://deals.provider.example?mode=app", shop);
            // The deals page opens outside the app, and the app stays on the logged-in tabs.
            Assert.Contains("LoggedInTabActivity", shop);
        }

        [Fact]
        public void OnNetTheHelpAndShopTabsWorkWithoutALogin()
        {
            // In on-net mode, started with a phone number, the app opens ONNETTabActivity without
            // any login.
            using var server = new PrirodexServer("--onnet", "0821234567");
            using var phone = new Phone(server);
            Assert.Contains("ONNETTabActivity", phone.Screen);

            Assert.Contains("get_help_item_title#13  PrirodexTextView  \"Ask The Community\"", phone.Send("tap tabLayoutTextView#4"));
            Assert.Contains(Opened + "https://community.provider.example/", phone.Send("tap get_help_item_title#13"));
            Assert.Contains(Opened + "http://deals.provider.example?mode=app", phone.Send("tap tabLayoutTextView#5"));
        }

        [Fact]
        public async Task TheBackendGivesOnlyTheSubscribersOwnInteractionsBetweenTheDatesAsked()
        {
            using var server = new PrirodexServer();
            // Runs the app's setup in this process, so Mvx can resolve the real managers and
            // services. Tests that use it run one at a time.
            using var app = new InProcessApp(server);
            await Mvx.Resolve<IUserAccountManager>().LoginAsync("thandi.mokoena@mail.example", "Prirodex123", "test");
            var customers = Mvx.Resolve<ICustomerService>();

            // Each range is counted back from today. Two years gives 4 interactions, and the last
            // week gives exactly one, which Single enforces.
            var twoYears = await customers.GetCustomerInteractionsAsync("CRMCU-500001", DateTime.Today.AddYears(-2), DateTime.Today, "test");
            Assert.Equal(4, twoYears.Payload.CustomerInteractions.Count);
            var week = await customers.GetCustomerInteractionsAsync("CRMCU-500001", DateTime.Today.AddDays(-7), DateTime.Today, "test");
            Assert.Equal("Your bill is ready", week.Payload.CustomerInteractions.Single().InteractionTitle);
            // Asking for another customer's id gives a nonzero result code and no payload.
            var others = await customers.GetCustomerInteractionsAsync("CRMCU-500002", DateTime.Today.AddYears(-1), DateTime.Today, "test");
            Assert.NotEqual(0, others.ResultCode);
            Assert.Null(others.Payload);
        }
    }
}
