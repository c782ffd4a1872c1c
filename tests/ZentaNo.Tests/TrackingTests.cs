using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>Faults, tracking and appointments (J50-J53) on the phone, against the backend stand-in.</summary>
    public class TrackingTests
    {
        static void LogIn(Phone phone, string username, string password)
        {
            phone.Send("type edit_username " + username);
            phone.Send("type edit_secret " + password);
            if (phone.Send("tap button").Contains("welcome_next"))
                phone.Send("tap welcome_next");
        }

        [Fact]
        public void AFaultLoggedFromTheSideMenuPassesTheKnownIssuesAndLineTestsAndIsTicketed()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            LogIn(phone, "thandi.mokoena@mail.example", "Prirodex123");
            phone.Send("tap home");
            Assert.Contains("0117654321", phone.Send("tap navLogAFault"));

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
            Assert.Matches(@"reference FLT-\d+", server.ConsoleLine(@"SMS to 0821234567: Your fault on 0117654321 \(There is noise on the line\) is logged with reference \S+"));
        }

        [Fact]
        public void ANumberThatIsUnknownOrBarredIsRefusedWithTheAppsMessage()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);
            LogIn(phone, "sipho.dlamini@mail.example", "Sipho2024");
            phone.Send("tap log_an_issue_button");

            Assert.Contains("Your problematic number please.", phone.Send("tap log_issue_check"));
            phone.Send("type log_issue_number 0719999999");
            Assert.Contains("We could not find the number 0719999999", phone.Send("tap log_issue_check"));
            phone.Send("tap defaultButton");
            phone.Send("type log_issue_number 0839876543");
            Assert.Contains("Please check if you have any outstanding bills", phone.Send("tap log_issue_check"));
        }
    }
}
