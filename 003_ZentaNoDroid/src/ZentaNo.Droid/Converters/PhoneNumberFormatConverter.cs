/*
 * Groups South African style numbers by their digits only. Anything that is neither 10 digits
 * starting with 0 nor 11 digits starting with 27 comes back unchanged.
 */
using System;
using System.Globalization;
using System.Linq;
using MvvmCross.Platform.Converters;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// Writes a phone number in groups: 0821234567 as 082 123 4567, 27821234567 as +27 82 123 4567. Other numbers are
    /// shown as they are.
    /// </summary>
    public class PhoneNumberFormatConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, empty or blank input is returned as it is.
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            // Spaces, dashes and plus signs are dropped, so "+27 82-123-4567" becomes 27821234567.
            var digits = new string(value.Where(char.IsDigit).ToArray());

            if (digits.Length == 10 && digits.StartsWith("0", StringComparison.Ordinal))
            {
                return $"{digits.Substring(0, 3)} {digits.Substring(3, 3)} {digits.Substring(6)}";
            }

            if (digits.Length == 11 && digits.StartsWith("27", StringComparison.Ordinal))
            {
                // 27821234567 splits into 82, 123 and 4567; the leading 0 is not put back.
                return $"+27 {digits.Substring(2, 2)} {digits.Substring(4, 3)} {digits.Substring(7)}";
            }

            // The caller's own text is returned, not the digits alone.
            return value;
        }
    }
}
