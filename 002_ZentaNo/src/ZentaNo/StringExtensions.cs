/*
 * String helpers: a null-or-empty test, and adding a "* " prefix unless the string is blank or
 * already starts with '*'.
 */
namespace ZentaNo
{
	public static class StringExtensions
	{
		public static bool IsNullOrEmpty(this string s)
		{
			return string.IsNullOrEmpty(s);
		}

		public static string AppendLeadingAsterisk(this string s)
		{
			if (!string.IsNullOrWhiteSpace(s) && s[0] != '*')
			{
				return "* " + s;
			}
			return s;
		}
	}
}
