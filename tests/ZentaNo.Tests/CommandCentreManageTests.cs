using Xunit;

namespace ZentaNo.Tests
{
    /// <summary>The Command Centre's manage and subscription items (J38-J47) on the phone, against the backend stand-in.</summary>
    public class CommandCentreManageTests
    {
        // Logs Thandi in and opens the Command Centre of her mobile (Manage page) from the Products tab.
        static Phone OpenCommandCentre(PrirodexServer server, string page = "manageLabelButton")
        {
            var phone = new Phone(server);
            phone.Send("type edit_username thandi.mokoena@mail.example");
            phone.Send("type edit_secret Prirodex123");
            phone.Send("tap button");
            phone.Send("tap welcome_next");
            var products = phone.Send("tap tabLayoutTextView#2");
            Assert.True(products.Contains(page), products);
            Assert.Contains("CommandCentreContainerActivity", phone.Send("tap " + page));
            return phone;
        }

        [Fact]
        public void APermanentSpendLimitIsConfirmedAndShowsWhenTheScreenOpensAgain()
        {
            using var server = new PrirodexServer();
            using var phone = OpenCommandCentre(server);
            Assert.Contains("spend_limit_permanent  PrirodexTextView  \"250\"", phone.Send("tap command_centre_item_name"));

            Assert.Contains("You need to accept the Terms and Conditions", phone.Send("tap spend_limit_set"));
            phone.Send("tap spend_limit_permanent_choice");
            phone.Send("tap spinner_item#5");
            phone.Send("tap spend_limit_terms");
            Assert.Contains("spend_limit_confirm_amount  PrirodexTextView  \"500\"", phone.Send("tap spend_limit_set"));
            Assert.Contains("SetSpendLimitSuccessFragment", phone.Send("tap spend_limit_confirm"));

            phone.Send("back");
            Assert.Contains("spend_limit_permanent  PrirodexTextView  \"500\"", phone.Send("tap command_centre_item_name"));
        }
    }
}
