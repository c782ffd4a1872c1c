/*
 * Maps each WebViewLink value to the page opened in a web view and to the title reported for
 * analytics. The two methods keep separate switches that list the same twenty-three links. Both
 * throw ArgumentOutOfRangeException for a value they do not list, so a new WebViewLink member
 * needs a case in each switch.
 */
using System;
using ZentaNo.Helpers;

namespace ZentaNo.Enumerations
{
	public static class WebViewLinkExtension
    {
		/// <summary>
		/// Returns the corresponding URL link based on the <see cref="WebViewLink"/> passed in.
		/// </summary>
		/// <returns>The URL link.</returns>
		/// <param name="link">Link.</param>
		public static string ToURLLink (this WebViewLink link)
		{
			// Each URL is returned exactly as written, with no encoding or checking. Many add
			// ?format=webview, while the assist pages use their own query parameters plus a #/va/
			// fragment.
			switch (link)
			{
				case WebViewLink.UnderstandingYourBillMobile:
					return "https://www.provider.example/today/help/understanding-your-bill/mobile/en/?format=webview";

				case WebViewLink.UnderstandingYourBillHome:
					return "https://www.provider.example/today/help/understanding-your-bill/home/en/?format=webview";

				case WebViewLink.UnderstandingYourBillBusiness:
					return "https://www.provider.example/today/help/understanding-your-bill/business/en/?format=webview";

				case WebViewLink.Mobile:
					return "https://assist.provider.example/provider-gethelp/?hh&hf&fs=10#/va/SHACCOUN2_2_1_6";

				case WebViewLink.Fixed:
					return "https://assist.provider.example/provider-gethelp/?hh&hf&fs=10#/va/FIXEDLIN3";

				case WebViewLink.Top10journeys:
					return "https://assist.provider.example/provider-gethelp/?hh&hf&fs=10#/va/TOP10JOU";

				case WebViewLink.Accounts:
					return "https://assist.provider.example/provider-gethelp/?hh&hf&fs=10#/va/accounts";

				case WebViewLink.DeviceSetup:
					return "https://assist.provider.example/provider-gethelp/?hh&hf&fs=10#/va/DEVICESE";

				case WebViewLink.SupportandDownloads:
					return "https://assist.provider.example/provider-gethelp/?hh&hf&fs=10#/va/SUPPORTD";

				case WebViewLink.DeviceSupportUrl:
					return "https://www.provider.example/today/help/personal/device-support/?format=webview";

				case WebViewLink.LogAFault:
					return "https://gethelp.provider.example/#/va/Faults";

				case WebViewLink.FindAStore:
					return "http://www.provider.example/today/storelocator/?format=webview";

				case WebViewLink.CheckCoverage:
					return "https://secure.provider.example/today/ucm/?format=webview";

				case WebViewLink.ChatToAgent:
					return "https://www.provider.example/today/help/chat-to-an-agent/?format=webview";

				case WebViewLink.Community:
					return "https://community.provider.example/?format=webview";

				case WebViewLink.CancelService:
					return "http://apps.provider.example/fulfilment/public/cancelService";

				case WebViewLink.ViewInternationalRoamingStatus:
					return "https://www.provider.example/today/help/international-roaming/?format=webview";

				case WebViewLink.TermsAndConditions:
					// This is the only URL built at run time: Constants.TermsAndConditionsUrl
					// followed by "?format=webview". The constant must therefore hold no query
					// string of its own, or the result would contain a second '?'.
					return Constants.TermsAndConditionsUrl + "?format=webview";

				case WebViewLink.BuyMinutes:
					return "https://apps.provider.example/tm-topup/";

				case WebViewLink.EmailUs:
					return "http://www.provider.example/today/help/personal/email-us/?format=webview";

				case WebViewLink.PhoneUs:
					return "http://www.provider.example/today/help/call-us/?format=webview";

				case WebViewLink.Shop:
					return "http://deals.provider.example?mode=app";

				case WebViewLink.AdvertGiph:
					return "http://www.providerplus.example/";

				default:
					// Any value without a case throws, including an integer cast to WebViewLink
					// that matches no member. The exception message includes the value, and the
					// method never returns null.
					throw new ArgumentOutOfRangeException("link", $"No matching URL link [{link}]");
			}
		}

		/// <summary>
		/// To the analytics title.
		/// </summary>
		/// <returns>The analytics title.</returns>
		/// <param name="link">Link.</param>
		public static string ToAnalyticsTitle(this WebViewLink link)
		{
			// These titles are literals and not derived from enum names, so renaming an enum
			// member leaves the reported title unchanged.
			switch (link)
			{
				case WebViewLink.UnderstandingYourBillMobile:
					return "Understanding Your Bill - Mobile";

				case WebViewLink.UnderstandingYourBillHome:
					return "Understanding Your Bill - Home";

				case WebViewLink.UnderstandingYourBillBusiness:
					return "Understanding Your Bill - Business";

				case WebViewLink.Mobile:
					return "Mobile";

				case WebViewLink.Fixed:
					return "Fixed";

				case WebViewLink.Top10journeys:
					return "Top 10 journeys";

				case WebViewLink.Accounts:
					return "Accounts";

				case WebViewLink.DeviceSetup:
					return "Device Setup";

				case WebViewLink.LogAFault:
					return "Log A Fault";

				case WebViewLink.FindAStore:
					return "Find a Store";

				case WebViewLink.CheckCoverage:
					return "Check Coverage";

				case WebViewLink.SupportandDownloads:
					return "Support and Downloads";

				case WebViewLink.ChatToAgent:
					return "Chat to Agent";

				case WebViewLink.Community:
					return "Community";

				case WebViewLink.CancelService:
					return "Cancel Service";

				case WebViewLink.ViewInternationalRoamingStatus:
					return "View International Roaming Status";

				case WebViewLink.TermsAndConditions:
					return "Terms and Conditions";

				case WebViewLink.DeviceSupportUrl:
					return "Device Support";

				case WebViewLink.EmailUs:
					return "Email Us";

				case WebViewLink.PhoneUs:
					return "Phone Us";

				// BuyMinutes is reported as "Purchase Airtime", a title that does not follow its
				// enum name.
				case WebViewLink.BuyMinutes:
					return "Purchase Airtime";

				case WebViewLink.Shop:
					// Shop is the only listed link whose analytics title is empty. Callers receive
					// "" here rather than an exception.
					return "";

				case WebViewLink.AdvertGiph:
					return "Advert";

				default:
					// This mirrors the throw in ToURLLink, so a link unknown to one method fails
					// the same way in the other.
					throw new ArgumentOutOfRangeException("link", $"No matching Analytics for link [{link}]");
			}
		}
    }
}
