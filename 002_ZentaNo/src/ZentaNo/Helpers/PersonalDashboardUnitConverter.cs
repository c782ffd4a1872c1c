/*
 * Hides the unit label when the boxed bool parameter is true, and otherwise relabels any unit
 * containing "items" as "SMS left".
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ZentaNo.Interfaces;

namespace ZentaNo.Helpers {
	public class PersonalDashboardUnitConverter : MvxValueConverter<string, string> {
		protected override string Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

			if (((bool)parameter)) {
				return "";
			}

			if (value.ToLower().Contains("items")) {
				return "SMS left";
			}

			return value;
		}
	}
}
