/*
 * Three converters map a subscription status string, compared case-insensitively, to a flag for
 * the view.
 */
using System;
using MvvmCross.Platform.Converters;
using System.Globalization;

namespace ZentaNo.Helpers
{
	/// <summary>
	/// True only for "requested", matched in any casing, so "Requested" also counts.
	/// </summary>
	public class SubscriptionStatusInactiveConverter : MvxValueConverter<string,bool>
	{
		protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return value.ToLower() == "requested";
		}
	}

	/// <summary>
	/// True for any status other than expired, rejected, cancelled, requested and failed, so an
	/// unknown status such as "active" also gives true.
	/// </summary>
	public class SubscriptionStatusInactive1Converter : MvxValueConverter<string, bool>
	{
		protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return value.ToLower() != "expired" && 
				   value.ToLower() != "rejected" && 
				   value.ToLower() != "cancelled" &&
				   value.ToLower() != "requested" &&
				   value.ToLower() != "failed";
		}
	}

	/// <summary>
	/// Uses the same five-status rule as the converter above, as a separate type.
	/// </summary>
	public class SubscriptionStatusInactiveIosButtonConverter : MvxValueConverter<string, bool>
	{
		protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return value.ToLower() != "expired" &&
				   value.ToLower() != "rejected" &&
				   value.ToLower() != "cancelled" &&
				   value.ToLower() != "requested" && 
				   value.ToLower() != "failed";
		}
	}

}
