/*
 * Formats a number as a rand amount with two decimals, space grouping and a dot decimal separator,
 * placing the minus sign before the symbol.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ZentaNo.Helpers
{
	public class CurrencyConverter : MvxValueConverter<double, string>
	{
		protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
		{
			var numberFormat = new CultureInfo("en-ZA").NumberFormat;
			numberFormat.NumberDecimalSeparator = ".";
			numberFormat.NumberGroupSeparator = " ";

			if (value < 0)
			{
				// For example, -1234.5 becomes "-R 1 234.50".
				return "-R " + Math.Abs(value).ToString("N2", numberFormat);
			}

			return "R " + value.ToString("N2", numberFormat);
		}
	}
}
