/*
 * True only when the item's payment type is the account type and the parameter, cast to string, is
 * non-empty.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using ZentaNo.Models;

namespace ZentaNo.Helpers
{
	public class PaymentTypeIsPrirodexAccountConverter : MvxValueConverter<PaymentTypeDropDownItem, bool>
	{
		protected override bool Convert(PaymentTypeDropDownItem value, Type targetType, object parameter, CultureInfo culture)
		{
			return value.PaymentType == PaymentType.PrirodexAccount && !string.IsNullOrEmpty((string)parameter);
		}
	}
}
