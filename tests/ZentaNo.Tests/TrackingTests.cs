/*
 * Drives fault logging, problem tracking and appointment changes on the phone, each test against a
 * newly started backend. Most tests log in through LogIn and open a side-menu entry. Some also
 * read the backend's console to check the SMS or case log it writes. Case numbers start again in
 * each test because every test has its own server.
 */
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>Faults, tracking and appointments on the phone, against the backend stand-in.</summary>
    public class TrackingTests
    {
        /// <summary>
        /// Unlike LoggedIn in the help tests, this doesn't assert which screen follows. It only
        /// taps welcome_next when the login answer shows it.
        /// </summary>
        static void LogIn(Phone phone, string username, string password)
        {
            phone.Send("type edit_username " + username);
            phone.Send("type edit_secret " + password);
            if (phone.Send("tap button").Contains("welcome_next"))
                phone.Send("tap welcome_next");
        }

        // Thandi logged in, on the side menu's entry (navTrack, navLogAFault): the screen it opens.
        static string OpenAsThandi(Phone phone, string menuEntry)
        {
            LogIn(phone, "thandi.mokoena@mail.example", "Prirodex123");
            phone.Send("tap home");
            return phone.Send("tap " + menuEntry);
        }

        [Fact]
        public void AFaultLoggedFromTheSideMenuPassesTheKnownIssuesAndLineTestsAndIsTicketed()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            // The fault screen lists the user's numbers, including this one.
            Assert.Contains("0117654321", OpenAsThandi(phone, "navLogAFault"));

            // The second number already has a known outage and an open case, and these are shown
            // before the fault can be logged.
            var existing = phone.Send("tap fault_number#2");
            Assert.Contains("OUT-4417", existing);
            Assert.Contains("CAS-100002", existing);
            phone.Send("tap existing_issues_continue");
            var tests = phone.Send("tap tests_initiate");
            Assert.Contains("Line out of sync", tests);
            Assert.Contains("Noisy line", tests);
            phone.Send("tap tests_continue");

            Assert.Contains("How can we get hold of you", phone.Send("tap contact_form_continue"));
            phone.Send("tap spinner_item#3");
            phone.Send("type contact_form_contact_number 0821234567");
            phone.Send("tap contact_form_terms");
            Assert.Contains("Your issue has been logged", phone.Send("tap contact_form_continue"));
            // ConsoleLine waits until the server has logged the SMS for the new fault, so the
            // check doesn't race the backend.
            Assert.Matches(@"reference FLT-\d+", server.ConsoleLine(@"SMS to 0821234567: Your fault on 0117654321 \(There is noise on the line\) is logged with reference \S+"));
            phone.Send("tap btnConfirm");
            // A new fault on a fresh server is FLT-100001.
            Assert.Contains("FLT-100001", phone.Send("tap track_kind_title"));
        }

        [Fact]
        public void ANumberThatIsUnknownOrBarredIsRefusedWithTheAppsMessage()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            LogIn(phone, "sipho.dlamini@mail.example", "Sipho2024");
            phone.Send("tap log_an_issue_button");

            // Checking with an empty number gives a prompt for it.
            Assert.Contains("Your problematic number please.", phone.Send("tap log_issue_check"));
            phone.Send("type log_issue_number 0719999999");
            Assert.Contains("We could not find the number 0719999999", phone.Send("tap log_issue_check"));
            // defaultButton dismisses the dialog so another number can be tried. The next number
            // is known to the server but refused with the outstanding-bills message.
            phone.Send("tap defaultButton");
            phone.Send("type log_issue_number 0839876543");
            Assert.Contains("Please check if you have any outstanding bills", phone.Send("tap log_issue_check"));
        }

        [Fact]
        public void TrackingListsTheUsersProblemsAndAQueryOnOneIsLoggedAsACase()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            var kinds = OpenAsThandi(phone, "navTrack");
            Assert.Contains("Problem Tracking & History", kinds);
            Assert.Contains("Your Orders", kinds);
            Assert.Contains("Appointments", kinds);

            // The first kind, problem tracking, holds the existing case CAS-100001.
            Assert.Contains("CAS-100001", phone.Send("tap track_kind_title"));
            Assert.Contains("In Progress", phone.Send("tap track_item_reference"));
            phone.Send("tap queryButton");
            // An empty query is refused before anything is sent.
            Assert.Contains("Query can't be empty", phone.Send("tap query_log"));
            phone.Send("type query_text When will the technician come?");
            phone.Send("type query_contact_number 0821234567");
            // CAS-100001 and CAS-100002 already exist on a fresh server, so the new case is
            // CAS-100003.
            Assert.Contains("Your case ID is: CAS-100003", phone.Send("tap query_log"));
            phone.Send("tap defaultButton");
            phone.Send("back");
            // The list is refreshed so the new case appears under the first kind.
            phone.Send("tap track_refresh");
            Assert.Contains("CAS-100003", phone.Send("tap track_kind_title"));
            phone.Send("tap track_search");
            // Typing into the search narrows the list to the matching reference.
            Assert.Contains("track_item_reference  PrirodexTextView  \"CAS-100001\"", phone.Send("type txt_InputSearch CAS-100001"));
        }

        [Fact]
        public void AQueryOnAnOrderInProgressIsLoggedAsACaseOfTheUsersOwn()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            LogIn(phone, "sipho.dlamini@mail.example", "Sipho2024");
            phone.Send("tap home");
            phone.Send("tap navTrack");
            // The second kind lists this user's orders.
            Assert.Contains("ORD-300002", phone.Send("tap track_kind_title#2"));
            phone.Send("tap track_item_reference");
            phone.Send("tap queryButton");
            phone.Send("type query_text Where is my router?");
            phone.Send("type query_contact_number 0839876543");
            Assert.Contains("Your case ID is: CAS-100003", phone.Send("tap query_log"));
            // The server logs that the case belongs to the logged-in user's own customer id.
            Assert.NotEmpty(server.ConsoleLine("Case CAS-100003 logged for CRMC-100002"));
        }

        [Fact]
        public void OnNetASearchByReferenceFindsTheCaseOrNothing()
        {
            // Without a login, an on-net user searches by ID number and reference.
            using var server = new PrirodexServer("--onnet", "0731112222");
            using var phone = new Phone(server);
            phone.Send("tap home");
            phone.Send("tap navTrack");
            phone.Send("type track_search_id_number 8501015800088");
            phone.Send("type track_search_reference CAS-999");
            Assert.Contains("We could not find anything to track", phone.Send("tap track_search_button"));
            // Going back and reopening tracking from the side menu starts a new search with a
            // known reference.
            phone.Send("back");
            phone.Send("tap home");
            phone.Send("tap navTrack");
            phone.Send("type track_search_id_number 8501015800088");
            phone.Send("type track_search_reference CAS-100002");
            Assert.Contains("No dial tone", phone.Send("tap track_search_button"));
        }

        [Fact]
        public void AnAppointmentRescheduledAndThenCancelledShowsSoInTracking()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            OpenAsThandi(phone, "navTrack");
            phone.Send("tap track_kind_title#3");
            phone.Send("tap track_item_reference");
            phone.Send("tap rescheduleButton");
            // Changing without picking a new date gives a reminder instead.
            Assert.Contains("Don’t forget to set that date!", phone.Send("tap reschedule_change"));
            // These two spinner choices set the new appointment.
            phone.Send("tap spinner_item#3");
            phone.Send("tap spinner_item#25");
            Assert.Contains("Your appointment has been rescheduled", phone.Send("tap reschedule_change"));
            phone.Send("tap reschedule_success_done");
            Assert.Contains("Rescheduled", phone.Send("tap track_kind_title#3"));

            phone.Send("tap track_item_reference");
            phone.Send("tap cancelButton");
            phone.Send("tap cancel_confirm");
            // After the cancellation is confirmed, the appointment kind shows it as Cancelled.
            Assert.Contains("Cancelled", phone.Send("tap track_kind_title#3"));
        }
    }
}
