/*
 * Shows the bundle's own usage text when it is not empty, and otherwise the number with up to two
 * decimals, so 1.236 shows as "1.24"; the parameter must be a BundleModel.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ZentaNo.Models;

namespace ZentaNo.Helpers {
	public class IsLitVideoDataStringConverter : MvxValueConverter<double, string> {
		protected override string Convert(double value, Type targetType, object parameter, CultureInfo cultureInfo) {
			
			var planDetails = parameter as BundleModel;

			if (planDetails.UsageString != string.Empty) {
				return planDetails.UsageString;
			} else {
				return value.ToString("0.##");
			}
		}
	}
}
