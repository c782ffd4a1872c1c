/*
 * Reports whether text parses as a double under the invariant culture, using a broad set of number
 * styles.
 */
using System.Globalization;

namespace ZentaNo.Helpers {
    public static class NumberChecker {
        
		public static bool IsNumeric(string numberStr)
		{
			// These flags accept forms such as " -1,234.5 ", "1e3", "5-" and "(12)"; null or empty
			// text returns false.
			const NumberStyles style =
				NumberStyles.AllowExponent |
				NumberStyles.AllowDecimalPoint |
				NumberStyles.AllowLeadingSign |
				NumberStyles.AllowLeadingWhite |
				NumberStyles.AllowThousands |
				NumberStyles.AllowTrailingSign |
				NumberStyles.AllowTrailingWhite |
				NumberStyles.AllowParentheses |
				NumberStyles.AllowCurrencySymbol;

			double number;
			if (double.TryParse(numberStr, style, CultureInfo.InvariantCulture, out number))
			{
				return true;
			}

			return false;
		}
    }
}
