/*
 * Maps TabBarItemName values to their menu labels through one switch. The ONNET variants of Track,
 * Products and Bill reuse the plain labels, except that ONNETProducts reads "My Product" in the
 * singular. SlideOutMenu returns its own name rather than display text.
 */
using ZentaNo.Enumerations;

namespace ZentaNo
{
	public static class TabBarItemExtension
	{
		public static string ToMenuStringName(this TabBarItemName item)
		{
			switch (item)
			{
				case TabBarItemName.Help:
					return "Get Help";
				case TabBarItemName.Track:
					return "Track";
				case TabBarItemName.ONNETTrack:
					return "Track";
				case TabBarItemName.SlideOutMenu:
					return "SlideOutMenu";
				case TabBarItemName.Login:
					return "Log In / Register";
				case TabBarItemName.Products:
					return "My Products";
				case TabBarItemName.ONNETProducts:
					return "My Product";
				case TabBarItemName.Bill:
					return "My Bill";
				case TabBarItemName.ONNETBill:
					return "My Bill";
				case TabBarItemName.Profile:
					return "My Profile";
				case TabBarItemName.Inbox:
					return "Inbox";
				case TabBarItemName.AccountTotal:
					return "Account Overview";
				case TabBarItemName.AccountSettings:
					return "Account Settings";
				case TabBarItemName.CurrentBill:
					return "View Invoices";
				case TabBarItemName.PaymentHistory:
					return "Payment History";
				case TabBarItemName.TrackingItem:
					return "Tracking Item";
				case TabBarItemName.DisputeBill:
					return "Dispute Bill";
				case TabBarItemName.Deregister:
					return "Deregister";
				case TabBarItemName.DeviceDetails:
					return "Device Details";
				case TabBarItemName.ChangePassword:
					return "Change Password";
				case TabBarItemName.Dashboard:
					return "Dashboard";
				// Any value without a case here maps to "Other", so a new menu item needs its own
				// case to get a distinct label.
				default:
					return "Other";
			}
		}
	}
}
