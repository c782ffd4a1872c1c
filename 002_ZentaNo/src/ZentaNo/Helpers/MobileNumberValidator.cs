using System.Text.RegularExpressions;

namespace ZentaNo.Helpers
{
	public static class MobileNumberValidator
	{
		// A local number (0 and nine digits) or the same in international form (27 or +27 and nine digits).
		static readonly Regex MobileFormat = new Regex(@"^(0|\+?27)\d{9}$");

		public static bool FormatIsValid(string mobileNumber)
		{
			return !string.IsNullOrWhiteSpace(mobileNumber) && MobileFormat.IsMatch(mobileNumber.Replace(" ", string.Empty));
		}
	}
}
