/*
 * Supplies, for each dashboard tutorial step, the help text to show and whether its arrow points
 * upwards. Both methods switch over the same eleven steps. A step missing from the switches gets
 * empty text and false, so a new step needs a case in each method.
 */
namespace ZentaNo.Enumerations
{
	public static class DashboardTutorialStepExtension
	{
		/// <summary>
		/// The copy is returned as a fixed literal per step, with nothing formatted in at run time.
		/// </summary>
		public static string StepCopy (this DashboardTutorialStep item)
		{
			switch (item)
			{
				case DashboardTutorialStep.Hamburger:
					return "Use this BURGER MENU to View or Edit your Prirodex Profile, Find stores & WiFi hotspots,  Check network coverage and navigate to other Help functions.";

				case DashboardTutorialStep.ProductSelection:
					return "You may have more than one product. This label indicates which product's details you are looking at. Use the arrow to view other products or services you are subscribed to.";

				case DashboardTutorialStep.UsageChart:
					return "This is an overview of features included in a particular product plan/package. Use the scroll arrows to view data usage, voice minutes and any other features.";

				case DashboardTutorialStep.UsageHistoryButton:
					return "Click here to view a history of data and/or voice minutes.";

				case DashboardTutorialStep.DetailedBillButton:
					return "Click here to see your Current Bill/Invoice and Payment History, and to explore Payment Methods.";

				case DashboardTutorialStep.PayNowButton:
					return "Click on the PAY NOW button to make an immediate credit card payment.";

				case DashboardTutorialStep.DashboardTab:
					return "Click on the Dashboard tab for a quick usage overview of your product plan/package.";

				case DashboardTutorialStep.ProductTab:
					return "Click on the Products tab to manage and see a list of all your Prirodex products. You can also Top Up from here.";

				case DashboardTutorialStep.AccountTab:
					return "Click on the Accounts tab to see a list of accounts set up for your Prirodex products. You can also make payments and view your payment history from here.";

				case DashboardTutorialStep.HelpTab:
					return "Clicking on this menu tab will take you to HELP options - from logging and tracking faults, to finding your nearest store or asking our community for help.";

				case DashboardTutorialStep.ShopTab:
					return "Click on the Shop tab to\u00A0browse the latest Mobile, Home and Business deals from Prirodex.";

				default:
					// An unlisted step yields empty copy, so the caller gets no error and shows
					// blank text.
					return "";
			}
		}

		/// <summary>
		/// Returns true only for Hamburger, ProductSelection, UsageChart and UsageHistoryButton.
		/// The other seven listed steps and any unlisted value return false. A new step whose arrow
		/// must point up therefore needs an explicit true case here.
		/// </summary>
		public static bool IsUpwardsArrow (this DashboardTutorialStep item)
		{
			switch (item)
			{
				case DashboardTutorialStep.Hamburger:
					return true;

				case DashboardTutorialStep.ProductSelection:
					return true;

				case DashboardTutorialStep.UsageChart:
					return true;

				case DashboardTutorialStep.UsageHistoryButton:
					return true;

				case DashboardTutorialStep.DetailedBillButton:
					return false;

				case DashboardTutorialStep.PayNowButton:
					return false;

				case DashboardTutorialStep.DashboardTab:
					return false;
					
				case DashboardTutorialStep.ProductTab:
					return false;

				case DashboardTutorialStep.AccountTab:
					return false;

				case DashboardTutorialStep.HelpTab:
					return false;

				case DashboardTutorialStep.ShopTab:
					return false;

				default:
					return false;
			}
		}
    }
}
