/*
 * Holds the helpers the other test classes share, alongside the dashboard, Products tab, billing,
 * side menu and tutorial tests. LoggedIn drives the login screens. Until polls the screen because
 * a command's reply can come before the app's background loads land. ChoosePrimaryProduct and
 * ProductsTab build on Until to wait for their screens. The last test drives no screens:
 * InProcessApp runs the app in process, and its managers are resolved through Mvx to call the
 * server directly.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using Xunit;
using ZentaNo.Droid;
using ZentaNo.Managers;

namespace ZentaNo.Tests
{
    /// <summary>The dashboard and products jobs, against the backend stand-in.</summary>
    public class DashboardTests
    {
        /// <summary>Logs the subscriber (Thandi, postpaid, unless another is named) in to the logged-in tab.</summary>
        internal static Phone LoggedIn(PrirodexServer server, string username = "thandi.mokoena@mail.example", string password = "Prirodex123", string storage = null)
        {
            // When two LoggedIn calls share the same storage from Phone.NewStorage, the second
            // phone starts with what the first one saved.
            var phone = new Phone(server, storage);
            phone.Send("type edit_username " + username);
            phone.Send("type edit_secret " + password);
            phone.Send("tap button");
            // The login call finishes in the background, so the welcome button is waited for
            // before it is tapped.
            Until(phone, "welcome_next");
            phone.Send("tap welcome_next");
            return phone;
        }

        /// <summary>The screen once it shows the text: the app's background loads may finish after the phone is idle.</summary>
        internal static string Until(Phone phone, params string[] texts)
        {
            // The deadline is 30 seconds of wall-clock time measured in UTC.
            var deadline = DateTime.UtcNow.AddSeconds(30);
            // The method group binds to the Screen string as it is when the condition is
            // evaluated, so every text is checked against one dump per pass. Running out of time
            // is not a failure here; the caller's assertions fail instead.
            while (!texts.All(phone.Screen.Contains) && DateTime.UtcNow < deadline)
            {
                Thread.Sleep(200);
                // The "screen" command only refreshes phone.Screen without acting on the app.
                phone.Send("screen");
            }
            return phone.Screen;
        }

        /// <summary>Picks the first product in the dashboard's drop-down; the screen once it shows the texts.</summary>
        static string ChoosePrimaryProduct(Phone phone, params string[] texts)
        {
            // The drop-down's items load in the background, so the first product's entry (#2) is
            // waited for before it is tapped.
            Until(phone, "spinner_item#2");
            phone.Send("tap spinner_item#2");
            return Until(phone, texts);
        }

        /// <summary>The Products tab once its products have loaded.</summary>
        static string ProductsTab(Phone phone)
        {
            phone.Send("tap tabLayoutTextView#2");
            // Both the usage button and a "LEFT" allowance must show, meaning the products and
            // their usage have loaded.
            return Until(phone, "usageLabelButton", "LEFT");
        }

        [Fact]
        public void TheProductsTabListsEachProductWithItsRemainingAllowanceAndBalance()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);

            var screen = ProductsTab(phone);

            Assert.Contains("Mobile (1)", screen);
            Assert.Contains("Home (1)", screen);
            Assert.Contains("\"My phone\"", screen);
            // The first product shows 2 remaining at 66% left, and a balance of R35.5.
            Assert.Contains("remainingAmountLabel  TextView  \"2\"", screen);
            Assert.Contains("\"66% LEFT\"", screen);
            Assert.Contains("\"R35.5\"", screen);

            // The third filter entry limits the list to home products, so the mobile product must
            // disappear.
            var home = phone.Send("tap android:text1#3");
            Assert.Contains("\"Home phone\"", home);
            Assert.DoesNotContain("\"My phone\"", home);
        }

        [Fact]
        public void TheChosenPrimaryProductShowsItsUsageAndBalancesAndIsKept()
        {
            using var server = new PrirodexServer();
            // One storage is shared by two logins to prove the chosen product is kept between app
            // runs.
            var storage = Phone.NewStorage();
            using (var phone = LoggedIn(server, storage: storage))
            {
                var screen = ChoosePrimaryProduct(phone, "Total Due", "MINS used");
                Assert.Contains("amount_left_value  PrirodexTextView  \"200\"", screen);
                Assert.Contains("\"MINS used\"", screen);
                Assert.Contains("\"R35.5\"", screen);
                Assert.Contains("\"2\"", phone.Send("tap arrow_right"));
                Assert.Contains("\"GB LEFT\"", phone.Screen);
                ProductsTab(phone);
                phone.Send("tap tabLayoutTextView#1");
                // The dashboard tab must hold exactly three progress chart fragments.
                Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(Until(phone, "ProgressChartFragment"), "fragment +ProgressChartFragment").Count);
            }

            using var again = LoggedIn(server, storage: storage);
            // The second login shows the mobile product's minutes without anything being picked,
            // so the earlier choice was restored. Picking the third entry then switches to the
            // home product, which has 500 left.
            Assert.Contains("\"MINS left\"", Until(again, "MINS left"));
            Assert.Contains("\"My phone\"", again.Screen);
            again.Send("tap spinner_item#3");
            Assert.Contains("filter_spinner  PrirodexTextView  \"Home phone\"", Until(again, "amount_left_value  PrirodexTextView  \"500\""));
        }

        [Fact]
        public void APrepaidSubscriberSeesTheDataAndAirtimeOfTheirProduct()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server, "sipho.dlamini@mail.example", "Sipho2024");
            var screen = ChoosePrimaryProduct(phone, "MB LEFT", "R12.75");

            Assert.Contains("amount_left_value  PrirodexTextView  \"500\"", screen);
            Assert.Contains("\"R12.75\"", screen);
            Assert.DoesNotContain("Total Due", screen);
            phone.Send("tap prirodex_refresh");
            Assert.Contains("amount_left_value  PrirodexTextView  \"500\"", Until(phone, "MB LEFT", "R12.75"));
        }

        [Fact]
        public void TheUsageHistoryChartShowsTheProductsDataMonthByMonth()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);
            ChoosePrimaryProduct(phone, "historyGraphButton");
            phone.Send("tap arrow_right");
            var screen = phone.Send("tap historyGraphButton");

            Assert.Contains("UsageHistoryChartFragment", screen);
            // For example, on 31 March, AddDays(1 − 31) gives 1 March, and AddMonths(−1) gives 1
            // February, shown as "Feb" and the year.
            var lastMonth = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1).ToString("MMM yyyy");
            // Row 6 is last month with 2900 MB; row 7 shows 1024.
            Assert.Matches("usage_month#6  PrirodexTextView  \"" + lastMonth + "\"\\s+usage_amount#6  PrirodexTextView  \"2900\"\\s+usage_unit#6  PrirodexTextView  \"MB\"", screen);
            Assert.Contains("usage_amount#7  PrirodexTextView  \"1024\"", screen);
        }

        [Fact]
        public void AProductsUsageShowsItsDataVoiceAndSmsPages()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);
            ProductsTab(phone);
            var data = phone.Send("tap usageLabelButton");

            Assert.Contains("PersonalDashboardContainerFragment", data);
            // \s+ requires the amount and its title to be adjacent fields in the dump.
            Assert.Matches("left_amount  PrirodexTextView  \"2\"\\s+left_title  PrirodexTextView  \"GB left\"", data);
            Assert.Matches("usage_month#6  PrirodexTextView  \"" + DateTime.Today.AddMonths(-1).ToString("MMM yyyy") + "\"\\s+usage_amount#6  PrirodexTextView  \"2900\"", phone.Send("tap btnUsageLeft"));
            // The second and third page entries switch to voice and SMS usage.
            Assert.Matches("left_amount  PrirodexTextView  \"200\"\\s+left_title  PrirodexTextView  \"MINS left\"", phone.Send("tap android:text1#2"));
            Assert.Matches("used_amount  PrirodexTextView  \"50\"\\s+used_title  PrirodexTextView  \"SMS used\"", phone.Send("tap android:text1#3"));
            phone.Send("back");
            // Going back and filtering to home products, that product's usage shows an upgrade
            // notice.
            phone.Send("tap android:text1#3");
            Assert.Contains("NotificationTextView  TextView  \"You are due for an upgrade!\"", phone.Send("tap usageLabelButton"));
        }

        [Fact]
        public void ARenamedProductKeepsItsNewNameAfterARefresh()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);
            ProductsTab(phone);

            // Only "done" saves the name. The second text is typed but never committed, so a
            // refresh must bring back "Work phone".
            phone.Send("type friendlyNameTextView Work phone");
            phone.Send("done friendlyNameTextView");
            phone.Send("type friendlyNameTextView Not saved");
            Assert.Contains("friendlyNameTextView  EditText  \"Work phone\"", phone.Send("tap general_refresh"));
        }
    
        [Fact]
        public void ABillingAccountRenamedOnItsOverviewKeepsTheNameAndItsProductOpensTheWallet()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);
            phone.Send("tap tabLayoutTextView#3");
            Until(phone, "mybill_item_title");
            phone.Send("tap mybill_item_title");
            Until(phone, "account_item_title");

            phone.Send("type account_total_name");
            // An empty plan name is rejected with an inline error when editing finishes.
            Assert.Contains("account_total_name_error  PrirodexTextView  \"* Plan name can't be empty\"", phone.Send("done account_total_name"));
            phone.Send("type account_total_name Family account");
            phone.Send("done account_total_name");
            phone.Send("tap account_item_title");
            // Opening the account's product shows the wallet with its airtime balance.
            Assert.Matches("balanceDescription  PrirodexTextView  \"Airtime\"\\s+balanceAmount  PrirodexTextView  \"R35.5\"", Until(phone, "balanceAmount"));
            phone.Send("back");
            phone.Send("back");
            // After returning to the bill list, a refresh reloads the accounts, so the new name
            // must come from the server.
            Assert.Contains("mybill_item_title  PrirodexTextView  \"Family account\"", phone.Send("tap menu_refresh"));
        }

        [Fact]
        public void TheSideMenusQuickLinksComeFromTheServerAndGoWhereTheirValuesSay()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);
            var menu = phone.Send("tap home");

            // [\s\S]* spans line breaks, so the first link must be "Top up" and a later sixth link
            // "Find a store".
            Assert.Matches("quick_link  PrirodexTextView  \"Top up\"[\\s\\S]*quick_link#6  PrirodexTextView  \"Find a store\"", menu);
            Assert.Contains("MyProductsFragment", phone.Send("tap quick_link#3"));
            phone.Send("tap home");
            // An external link leaves the app with a VIEW intent instead of opening a fragment.
            Assert.Contains("opened outside the app: android.intent.action.VIEW http://www.provider.example/today/storelocator/", phone.Send("tap quick_link#6"));
        }
    
        [Fact]
        public void OnNetThePrepaidWalletShowsTheNumbersProductAndAirtime()
        {
            // The on-net arguments make the phone open straight on the on-net tabs with no login.
            using var server = new PrirodexServer("--onnet", "0731112222");
            using var phone = new Phone(server);
            Until(phone, "ONNETTabActivity", "R12.75");
            phone.Send("tap tabLayoutTextView#3");
            var wallet = Until(phone, "wallet_msisdn");

            Assert.Contains("wallet_product_name  PrirodexTextView  \"Prirodex Prepaid\"", wallet);
            Assert.Contains("wallet_msisdn  PrirodexTextView  \"0731112222\"", wallet);
            Assert.Matches("balanceDescription  PrirodexTextView  \"Airtime\"\\s+balanceAmount  PrirodexTextView  \"R12.75\"", wallet);
            phone.Send("tap tabLayoutTextView#2");
            Assert.Matches("left_amount  PrirodexTextView  \"500\"\\s+left_title  PrirodexTextView  \"MB left\"", Until(phone, "MB left"));
        }
    
        [Fact]
        public void TheDashboardTutorialStepsForwardAndBackAndClosesToTheDashboard()
        {
            using var server = new PrirodexServer();
            using var phone = LoggedIn(server);
            ChoosePrimaryProduct(phone, "Total Due");

            // Swiping left steps forward through the tutorial, right steps back, and up closes it
            // to the dashboard; "back" also closes it.
            Assert.Contains("landing_layout", phone.Send("tap prirodex_start_tutorial"));
            Assert.Contains("tutorial_bubble  PrirodexTextView  \"Use this BURGER MENU", phone.Send("swipe tutorial_blocker left"));
            Assert.Contains("This label indicates which product", phone.Send("swipe tutorial_blocker left"));
            Assert.Contains("BURGER MENU", phone.Send("swipe tutorial_blocker right"));

            var dashboard = phone.Send("swipe tutorial_blocker up");
            Assert.Contains("LoggedInTabActivity", dashboard);
            Assert.Contains("DashboardFragment", dashboard);
            Assert.Contains("landing_layout", phone.Send("tap prirodex_start_tutorial"));
            Assert.Contains("LoggedInTabActivity", phone.Send("back"));
        }
    
        [Fact]
        public async Task TheBackendAnswersForTheSubscribersOwnProductsOnlyAndKeepsNoEmptyName()
        {
            using var server = new PrirodexServer();
            using var app = new InProcessApp(server);
            // Login must come first, because the product calls that follow answer only for the
            // logged-in subscriber's products.
            await Mvx.Resolve<IUserAccountManager>().LoginAsync("thandi.mokoena@mail.example", "Prirodex123", "test");
            var products = Mvx.Resolve<IProductsManager>();

            // The subscriber's own account reports 24 months in total.
            Assert.Equal(24, (await products.GetAccountDetailsAsync("PRD-SMART200", "test")).MonthsTotal);
            Assert.Equal("My phone", (await products.GetSubscriptionDetailsAsync("0821234567", "test")).Payload.Name);
            // Numbers and accounts belonging to another subscriber are refused with an exception,
            // as is a name of only whitespace; ThrowsAnyAsync accepts any exception type.
            await Assert.ThrowsAnyAsync<Exception>(() => products.GetSubscriptionDetailsAsync("0731112222", "test"));
            await Assert.ThrowsAnyAsync<Exception>(() => products.GetAccountDetailsAsync("PRD-PREPAID", "test"));
            await Assert.ThrowsAnyAsync<Exception>(() => products.UpdateAccountServiceFriendlyNameAsync("serviceNumber", "0731112222", "Mine now", "test"));
            await Assert.ThrowsAnyAsync<Exception>(() => products.UpdateAccountServiceFriendlyNameAsync("serviceNumber", "0821234567", " ", "test"));
        }
    }
}
