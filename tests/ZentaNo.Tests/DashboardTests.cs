using System;
using System.Threading;
using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The dashboard and products jobs (J13-J19, J30), against the backend stand-in.</summary>
    public class DashboardTests
    {
        /// <summary>Logs the subscriber in to the logged-in tab.</summary>
        static Phone LoggedIn(PrirodexServer server, string username, string password)
        {
            var phone = new Phone(server);
            phone.Send("type edit_username " + username);
            phone.Send("type edit_secret " + password);
            phone.Send("tap button");
            Until(phone, "welcome_next");
            phone.Send("tap welcome_next");
            return phone;
        }

        /// <summary>The screen once it shows the text: the app's background loads may finish after the phone is idle.</summary>
        static string Until(Phone phone, string text)
        {
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while (!phone.Screen.Contains(text) && DateTime.UtcNow < deadline)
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
    }
}
