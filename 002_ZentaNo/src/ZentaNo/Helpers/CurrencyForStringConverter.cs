/*
 * Parses text as a number and formats it the same way as CurrencyConverter, so "1234.5" becomes "R
 * 1 234.50". Text that does not parse, including null, is returned unchanged.
 */
using System;
using System.Globalization;

using MvvmCross.Platform.Converters;

namespace ZentaNo.Helpers
{
	public class CurrencyForStringConverter : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			// Parsing uses the current culture, not the en-ZA format used for the output.
			if (double.TryParse(value, out double result))
			{
				var numberFormat = new CultureInfo("en-ZA").NumberFormat;
				numberFormat.NumberDecimalSeparator = ".";
				numberFormat.NumberGroupSeparator = " ";

				if (result < 0)
				{
					return "-R " + Math.Abs(result).ToString("N2", numberFormat);
				}

				return "R " + result.ToString("N2", numberFormat);
			}

			return value;
		}
	}
}
