/*
 * Checks an email's shape after trimming: one @, no inner spaces, a dotted part after it; blank
 * input fails.
 */
using System.Text.RegularExpressions;

namespace ZentaNo.Helpers
{
	public static class EmailValidator
	{
		static readonly Regex EmailFormat = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

		public static bool FormatIsValid(string email)
		{
			return !string.IsNullOrWhiteSpace(email) && EmailFormat.IsMatch(email.Trim());
		}
	}
}
