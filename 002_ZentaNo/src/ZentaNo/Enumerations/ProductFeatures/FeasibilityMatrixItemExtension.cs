/*
 * Converts feasibility-matrix feature keys, prefixed commandcenter_, products_ or profile_, into
 * FeasibilityMatrixItem values. Any key that is not listed maps to Unknown.
 */
namespace ZentaNo.Enumerations
{
	public static class FeasibilityMatrixItemExtension
    {
		/// <summary>
		/// Converts a string to a <see cref="FeasibilityMatrixItem"/>.
		///  - NOTE: This conversion is NOT Case Sensitive.
		/// </summary>
		/// <returns>The feasibility matrix.</returns>
		/// <param name="item">Item.</param>
		public static FeasibilityMatrixItem ToFeasibilityMatrix(this string item)
		{
			// ToLower uses the current culture, whereas ToMenuItemType uses ToLowerInvariant. A
			// null item throws here, before the switch, while an unmatched string only returns
			// Unknown. Example: "CommandCenter_PUK" is lowered to "commandcenter_puk" and maps to
			// CC_Puk.
			switch (item.ToLower())
			{
				case ("commandcenter_blacklistsim"):
					return FeasibilityMatrixItem.CC_BlacklistSim;

				case ("commandcenter_internationalroaming"):
					return FeasibilityMatrixItem.CC_InternationalRoaming;

				case ("commandcenter_mobiletopup"):
					return FeasibilityMatrixItem.CC_MobileTopup;

				case ("commandcenter_multisim"):
					return FeasibilityMatrixItem.CC_MultiSim;

				case ("commandcenter_puk"):
					return FeasibilityMatrixItem.CC_Puk;

				case ("commandcenter_redeemvoucher"):
					return FeasibilityMatrixItem.CC_RedeemVoucher;

				case ("commandcenter_emergencytopup"):
					return FeasibilityMatrixItem.CC_EmergencyTopUp;

				case ("commandcenter_spendlimit"):
					return FeasibilityMatrixItem.CC_SpendLimit;

				case ("commandcenter_subscriptioncontentservices"):
					return FeasibilityMatrixItem.CC_SubscriptionContentServices;

				case ("commandcenter_transferairtime"):
					return FeasibilityMatrixItem.CC_TransferAirtime;

				case ("commandcenter_transferdata"):
					return FeasibilityMatrixItem.CC_TransferData;

				case ("commandcenter_isptopup"):
					return FeasibilityMatrixItem.CC_IspTopup;

				case ("commandcenter_fllatopup"):
					return FeasibilityMatrixItem.CC_FLLATopup;

				case ("commandcenter_outofbundle"):
					return FeasibilityMatrixItem.CC_OutOfBundle;

				case ("commandcenter_logafault"):
					return FeasibilityMatrixItem.CC_LogaFault;

				case ("commandcenter_vas"):
					return FeasibilityMatrixItem.CC_Vas;

				case ("commandcenter_moveline"):
					return FeasibilityMatrixItem.CC_MoveLine;

				case ("products_smsmonthlyusagebundles"):
					return FeasibilityMatrixItem.Prod_SmsMonthlyUsageBundles;

				case ("products_smsusage"):
					return FeasibilityMatrixItem.Prod_SmsUsage;

				case ("products_smsusagehistory"):
					return FeasibilityMatrixItem.Prod_SmsUsageHistory;

				case ("products_upgradecheck"):
					return FeasibilityMatrixItem.Prod_UpgradeCheck;

				// The key ends in "usagebundles" but maps to Prod_VoiceMonthlyUsage, so the enum
				// name does not mirror the key as it does for the SMS and data monthly cases.
				case ("products_voicemonthlyusagebundles"):
					return FeasibilityMatrixItem.Prod_VoiceMonthlyUsage;

				case ("products_voiceusage"):
					return FeasibilityMatrixItem.Prod_VoiceUsage;

				case ("products_voiceusagehistory"):
					return FeasibilityMatrixItem.Prod_VoiceUsageHistory;

				case ("products_datamonthlyusagebundles"):
					return FeasibilityMatrixItem.Prod_DataMonthlyUsageBundles;

				case ("products_datausage"):
					return FeasibilityMatrixItem.Prod_DataUsage;

				case ("products_datausagehistory"):
					return FeasibilityMatrixItem.Prod_DataUsageHistory;

				// This is the only key with the profile_ prefix.
				case ("profile_managesecurity"):
					return FeasibilityMatrixItem.Profile_ManageSecurity;

				// Unlisted, empty and misspelled keys all land here without an error.
				default:
					return FeasibilityMatrixItem.Unknown;
			}
		}
    }
}
