/*
 * Returns true for counts of 1 or less, including 0 and negatives.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace ZentaNo.Helpers
{
	public class OverXVisibilityConverter : MvxValueConverter<int, bool>
	{
		protected override bool Convert(int value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			return value <= 1;
		}
	}
}
