/*
 * Builds a count label such as "over 3 bundles"; the plural is used for every value, including 1.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace ZentaNo.Helpers
{
	public class OverXStringConverter : MvxValueConverter<int, string>
	{
		protected override string Convert(int value, Type targetType, object parameter, CultureInfo cultureInfo)
		{
			return string.Format("over {0} bundles", value);
		}
	}
}
