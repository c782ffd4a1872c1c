/*
 * Wraps the bound mobile number in the OTP confirmation sentence; a null number is concatenated as
 * empty text.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ZentaNo.Helpers
{
	public class LinkAccountStep3StringValueConverter : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return "To confirm who you are we have sent an OTP to your mobile number " + value + ".";
		}
	}
}
