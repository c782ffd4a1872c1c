/*
 * Inverts a boolean into visibility: true collapses the view and false shows it, so the hidden
 * state takes no layout space.
 */
using MvvmCross.Platform.UI;
using System;
using System.Globalization;

namespace ZentaNo.Helpers {
	public class MyInverseVisibilityConverter : MvvmCross.Platform.Converters.MvxValueConverter<bool, MvxVisibility> {
		protected override MvxVisibility Convert(bool value, System.Type targetType, object parameter, CultureInfo culture) {
			return value ? MvxVisibility.Collapsed : MvxVisibility.Visible;
		}
	}
}
