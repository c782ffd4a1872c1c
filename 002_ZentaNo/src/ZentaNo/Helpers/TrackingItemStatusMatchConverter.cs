/*
 * True when the status enum's name equals the string parameter exactly; the comparison is
 * case-sensitive, and a null parameter never matches.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using ZentaNo.Enumerations;

namespace ZentaNo.Helpers
{
	public class TrackingItemStatusMatchConverter : MvxValueConverter<TrackingItemStatus, bool>
	{
		protected override bool Convert(TrackingItemStatus value, Type targetType, object parameter, CultureInfo culture)
		{
			return value.ToString() == (string)parameter;
		}
	}
}
