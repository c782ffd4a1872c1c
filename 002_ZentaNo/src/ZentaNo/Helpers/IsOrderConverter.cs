/*
 * Maps a tracking item type to true only for YourOrders, so bound controls can react to order
 * items.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using ZentaNo.Enumerations;

namespace ZentaNo.Helpers
{
	public class IsOrderConverter : MvxValueConverter<TrackingItemType, bool>
	{
		protected override bool Convert(TrackingItemType value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == TrackingItemType.YourOrders;
		}
	}
}
