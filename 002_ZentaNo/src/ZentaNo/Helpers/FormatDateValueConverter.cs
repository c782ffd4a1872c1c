using System;
using System.Globalization;
using MvvmCross.Platform.Converters;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// Writes a date in the format given as the parameter (for example "dd MMM yy"); without one, as a short date.
	/// </summary>
	public class FormatDateValueConverter : MvxValueConverter<DateTime, string>
	{
		protected override string Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
		{
			var format = parameter as string;
			// "d" is the culture's short date pattern. The binding's culture decides both the
			// pattern and the month names.
			return value.ToString(string.IsNullOrEmpty(format) ? "d" : format, culture);
		}
	}
}
