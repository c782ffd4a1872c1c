/*
 * Shows "Unlimited" when the parameter's IIsUnlimited flag is set, and otherwise the number with
 * up to two decimals, so 3.0 shows as "3".
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using ZentaNo.Interfaces;

namespace ZentaNo.Helpers {
	public class OtherUnlimitedTextConverter : MvxValueConverter<double, string> {
		protected override string Convert(double value, Type targetType, object parameter, CultureInfo cultureInfo) {
			if ((parameter as IIsUnlimited).IsUnlimited) {
				return "Unlimited";
			} else {
				return value.ToString("0.##");
			}
		}
	}
}
