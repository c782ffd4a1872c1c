/*
 * Maps a command-centre menu key string to its CommandCentreMenuItemType value through a single
 * exact-match switch. Any string that is not listed maps to Unknown.
 */
using System;

namespace ZentaNo.Enumerations
{
    public static class CommandCentreValidationResultExtension
	{
		/// <summary>
		/// The comparison is ordinal and case-sensitive, because the input is never lowered:
		/// "^Airtime" or " ^airtime" falls through to Unknown. By contrast, ToMenuItemType in the
		/// other ValidationResultExtension lowers its input first. A null string matches no case
		/// and also yields Unknown instead of throwing.
		/// </summary>
		public static CommandCentreMenuItemType ToCommandCentreMenuItemType(this string commandCentreMenuItemTypeString)
		{
			switch (commandCentreMenuItemTypeString)
			{
				case ("^redeemvoucher"):
					return CommandCentreMenuItemType.RedeemVoucher;

				case ("^airtime"):
					return CommandCentreMenuItemType.Airtime;

				case ("^minutes"):
					return CommandCentreMenuItemType.Minutes;

				case ("^databundles"):
					return CommandCentreMenuItemType.DataBundles;

				case ("^freeme"):
					return CommandCentreMenuItemType.FreeMe;

				case ("^gprsbundles"):
					return CommandCentreMenuItemType.GPRSbundles;

				case ("^litbundles"):
					return CommandCentreMenuItemType.LitBundles;

				case ("^onthego"):
					return CommandCentreMenuItemType.OnTheGo;

				case ("^smsmmsbundles"):
					return CommandCentreMenuItemType.SMSMMSBundles;

				case ("^wifibundles"):
					return CommandCentreMenuItemType.WiFiBundles;

				case ("^emergencytopup"):
					return CommandCentreMenuItemType.EmergencyTopUp;

				case ("^contentservices"):
					return CommandCentreMenuItemType.ContentServices;

				case ("^upgrade"):
					return CommandCentreMenuItemType.Upgrade;

				case ("^subscriptiondetails"):
					return CommandCentreMenuItemType.SubscriptionDetails;

				case ("^devicedetails"):
					return CommandCentreMenuItemType.DeviceDetails;

				case ("^viewpuk"):
					return CommandCentreMenuItemType.ViewPUK;

				case ("^blacklistdevicesim"):
					return CommandCentreMenuItemType.BlacklistDeviceSIM;

				case ("^managemultisim"):
					return CommandCentreMenuItemType.ManageMultiSIM;

				case ("^internationalroaming"):
					return CommandCentreMenuItemType.InternationalRoaming;

				case ("^setyourusagenotification"):
					return CommandCentreMenuItemType.SetYourUsageNotification;

				case ("^setyourspendlimit"):
					return CommandCentreMenuItemType.SetYourSpendLimit;

				case ("^transferairtime"):
					return CommandCentreMenuItemType.TransferAirtime;

				case ("^outofbundle"):
					return CommandCentreMenuItemType.OutOfBundle;

				// This key also needs the caret, even though the enum member it maps to is spelled
				// in lower case.
				case ("^transferdatastep1"):
					return CommandCentreMenuItemType.transferdatastep1;

				case ("^help"):
					return CommandCentreMenuItemType.Help;

				case ("^fixedlinebundles"):
					return CommandCentreMenuItemType.FixedLineBundles;

				case ("^letshelpyoumove"):
					return CommandCentreMenuItemType.LetsHelpYouMove;

				case ("^fixedlinelookalikebundles"):
					return CommandCentreMenuItemType.FixedLineLookAlikeBundles;

				case ("^loganissue"):
					return CommandCentreMenuItemType.LogAnIssue;

				case ("^protectionofyourmobilenumber"):
					return CommandCentreMenuItemType.ProtectionOfYourMobileNumber;

				case ("^login"):
					return CommandCentreMenuItemType.Login;

				case ("^nocommandcentreitems"):
					return CommandCentreMenuItemType.NoCommandCentreItems;

				case ("^proceedtologin"):
					return CommandCentreMenuItemType.ProceedToLogin;

				// This is the only key without the caret prefix and the only one with spaces and
				// capitals, so it must be passed exactly as written.
				case ("Command Centre Type"):
					return CommandCentreMenuItemType.CommandCentreType;

				// Unknown covers unlisted, misspelled, wrong-case, empty and null input. Callers
				// must test for it, because no exception signals a bad key.
				default:
					return CommandCentreMenuItemType.Unknown;
			}
		}
	}
}
