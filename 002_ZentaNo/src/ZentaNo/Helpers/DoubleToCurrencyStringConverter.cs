/*
 * Formats a number with exactly two decimals and no grouping; because of the '#' before the point,
 * 0.5 shows as ".50".
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ZentaNo.Helpers
{
	public class DoubleToCurrencyStringConverter : MvxValueConverter<double, string>
	{
		protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
		{
			return string.Format("{0:#.00}", value);
		}
	}
}
