using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The dashboard and products jobs (J13-J19, J30), against the backend stand-in.</summary>
    public class DashboardTests
    {
        /// <summary>Logs the subscriber in to the logged-in tab.</summary>
        internal static Phone LoggedIn(PrirodexServer server, string username, string password, string storage = null)
        {
            var phone = new Phone(server, storage);
            phone.Send("type edit_username " + username);
            phone.Send("type edit_secret " + password);
            phone.Send("tap button");
            Until(phone, "welcome_next");
            phone.Send("tap welcome_next");
            return phone;
        }

        /// <summary>The screen once it shows the text: the app's background loads may finish after the phone is idle.</summary>
        internal static string Until(Phone phone, params string[] texts)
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
        public void TheProductsTabListsEachProductWithItsRemainingAllowanceAndBalance()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server, "thandi.mokoena@mail.example", "Prirodex123");

            phone.Send("tap tabLayoutTextView#2");
            var screen = Until(phone, "GIGABYTES LEFT");

            Assert.Contains("Mobile (1)", screen);
            Assert.Contains("Home (1)", screen);
            Assert.Contains("\"My phone\"", screen);
            Assert.Contains("remainingAmountLabel  TextView  \"2\"", screen);
            Assert.Contains("\"66% LEFT\"", screen);
            Assert.Contains("\"R35.5\"", screen);
        }
    
        [Fact]
        public void TheChosenPrimaryProductShowsItsUsageAndBalancesAndIsKept()
        {
            using var server = new PrirodexServer();
            var storage = Phone.NewStorage();
            using (var phone = LoggedIn(server, "thandi.mokoena@mail.example", "Prirodex123", storage))
            {
                Until(phone, "spinner_item#2");
                phone.Send("tap spinner_item#2");
                var screen = Until(phone, "Total Due", "MINS used");
                Assert.Contains("amount_left_value  PrirodexTextView  \"200\"", screen);
                Assert.Contains("\"MINS used\"", screen);
                Assert.Contains("\"R35.5\"", screen);
                Assert.Contains("\"2\"", phone.Send("tap arrow_right"));
                Assert.Contains("\"GB LEFT\"", phone.Screen);
            }

            using var again = LoggedIn(server, "thandi.mokoena@mail.example", "Prirodex123", storage);
            Assert.Contains("\"MINS left\"", Until(again, "MINS left"));
            Assert.Contains("\"My phone\"", again.Screen);
        }

        [Fact]
        public void APrepaidSubscriberSeesTheDataAndAirtimeOfTheirProduct()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server, "sipho.dlamini@mail.example", "Sipho2024");
            Until(phone, "spinner_item#2");
            phone.Send("tap spinner_item#2");
            var screen = Until(phone, "MB LEFT", "R12.75");

            Assert.Contains("amount_left_value  PrirodexTextView  \"500\"", screen);
            Assert.Contains("\"R12.75\"", screen);
            Assert.DoesNotContain("Total Due", screen);
        }
    
        [Fact]
        public void TheUsageHistoryChartShowsTheProductsDataMonthByMonth()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server, "thandi.mokoena@mail.example", "Prirodex123");
            Until(phone, "spinner_item#2");
            phone.Send("tap spinner_item#2");
            Until(phone, "historyGraphButton");
            phone.Send("tap arrow_right");
            var screen = phone.Send("tap historyGraphButton");

            Assert.Contains("UsageHistoryChartFragment", screen);
            var lastMonth = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1).ToString("MMM yyyy");
            Assert.Matches("usage_month#6  PrirodexTextView  \"" + lastMonth + "\"\\s+usage_amount#6  PrirodexTextView  \"2900\"\\s+usage_unit#6  PrirodexTextView  \"MB\"", screen);
            Assert.Contains("usage_amount#7  PrirodexTextView  \"1024\"", screen);
        }
    
        [Fact]
        public void AProductsUsageShowsItsDataVoiceAndSmsPages()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server, "thandi.mokoena@mail.example", "Prirodex123");
            phone.Send("tap tabLayoutTextView#2");
            Until(phone, "usageLabelButton");
            var data = phone.Send("tap usageLabelButton");

            Assert.Contains("PersonalDashboardContainerFragment", data);
            Assert.Matches("left_amount  PrirodexTextView  \"2\"\\s+left_title  PrirodexTextView  \"GB left\"", data);
            Assert.Matches("left_amount  PrirodexTextView  \"200\"\\s+left_title  PrirodexTextView  \"MINS left\"", phone.Send("tap android:text1#2"));
            Assert.Matches("used_amount  PrirodexTextView  \"50\"\\s+used_title  PrirodexTextView  \"SMS used\"", phone.Send("tap android:text1#3"));
        }
    
        [Fact]
        public void ARenamedProductKeepsItsNewNameAfterARefresh()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server, "thandi.mokoena@mail.example", "Prirodex123");
            phone.Send("tap tabLayoutTextView#2");
            Until(phone, "usageLabelButton");

            phone.Send("type friendlyNameTextView Work phone");
            phone.Send("done friendlyNameTextView");
            phone.Send("type friendlyNameTextView Not saved");
            Assert.Contains("friendlyNameTextView  EditText  \"Work phone\"", phone.Send("tap general_refresh"));
        }
    }
}
