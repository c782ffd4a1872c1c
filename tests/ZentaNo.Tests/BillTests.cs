using System.Threading;
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The bills jobs (J21-J24, J26-J29), from the app's start against the backend stand-in.</summary>
    public class BillTests
    {
        /// <summary>Gives the command, then looks again while the app is still fetching, until the screen shows the text.</summary>
        static string Until(Phone phone, string command, string expected)
        {
            var screen = phone.Send(command);
            for (var i = 0; i < 60 && !screen.Contains(expected); i++)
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
            Until(phone, "tap button", "welcome_next");
            Until(phone, "tap welcome_next", "LoggedInTabActivity");
            return Until(phone, "tap tabLayoutTextView#3", "mybill_item_amount");
        }

        [Fact]
        public void TheAccountsTabShowsEachBillingAccountWithItsAmountDue()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            var screen = OpenAccounts(phone);

            Assert.Contains("MyBillFragment", screen);
            Assert.Contains("\"Household\"", screen);
            // 3670.80 invoiced over six months less 2937.05 paid
            Assert.Contains("\"R733.75\"", screen);
        }
    }
}
