/*
 * Gives the upper-case label for the Data, Voice and SMS usage history types, and an empty string
 * for any other value.
 */
namespace ZentaNo.Enumerations
{
	public static class UsageHistoryTypeExtension
    {
		public static string ToUsageStringName (this UsageHistoryType item)
		{
			switch (item)
			{
				case UsageHistoryType.Data:
					return "DATA";

				case UsageHistoryType.Voice:
					return "VOICE";

				case UsageHistoryType.SMS:
					return "SMS";

				default:
					return "";
			}
		}
    }
}
