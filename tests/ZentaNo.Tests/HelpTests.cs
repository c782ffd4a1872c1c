using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The help jobs on the phone: web pages, get help, talk to us, inbox, shop.</summary>
    public class HelpTests
    {
        const string Opened = "opened outside the app: android.intent.action.VIEW ";

        static Phone LoggedIn(PrirodexServer server)
        {
            var phone = new Phone(server);
            phone.Send("type edit_username thandi.mokoena@mail.example");
            phone.Send("type edit_secret Prirodex123");
            phone.Send("tap button");
            Assert.Contains("LoggedInTabActivity", phone.Send("tap welcome_next"));
            return phone;
        }

        [Fact]
        public void EachLinkOfTheLoginScreenOpensItsOwnPage()
        {
            using var server = new PrirodexServer();
            using var phone = new Phone(server);

            Assert.Contains(Opened + "http://www.provider.example/today/storelocator/", phone.Send("tap login_stores"));
            Assert.Contains(Opened + "https://secure.provider.example/today/ucm/", phone.Send("tap login_coverage"));
            Assert.Contains(Opened + "https://community.provider.example/", phone.Send("tap login_community"));
            Assert.Contains(Opened + "https://www.provider.example/today/help/chat-to-an-agent/", phone.Send("tap login_agent"));
            Assert.Contains("LoggedOutTabActivity", phone.Screen);
        }

        [Fact]
        public void TheHelpTabListsItsItemsAndEachOpensItsPageOrSection()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);

            var help = phone.Send("tap tabLayoutTextView#4");
            Assert.Contains("\"How To Use The App\"", help);
            Assert.Contains("get_help_item_title#10  PrirodexTextView  \"Find A Store\"", help);
            Assert.Contains(Opened + "https://assist.provider.example/provider-gethelp/?hh&hf&fs=10#/va/FIXEDLIN3", phone.Send("tap get_help_item_title#3"));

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
            Assert.Contains("appBarText  PrirodexTextView  \"Talk To Us\"", phone.Send("tap talkToUs"));
            Assert.Contains(Opened + "http://www.provider.example/today/help/personal/email-us/", phone.Send("tap get_help_item_title"));
            Assert.Contains(Opened + "http://www.provider.example/today/help/call-us/", phone.Send("tap get_help_item_title#2"));

            var sms = phone.Send("tap get_help_item_title#3");
            Assert.Contains("SMSActivity", sms);
            Assert.Contains("CALL ME request to 31236", sms);
            Assert.Contains(Opened + "https://community.provider.example/", phone.Send("tap question2Text"));
        }
    }
}
