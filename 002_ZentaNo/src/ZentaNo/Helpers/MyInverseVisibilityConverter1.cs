/*
 * Applies the same inversion as MyInverseVisibilityConverter, true to Collapsed and false to
 * Visible, as a separate type with identical behaviour.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;

namespace ZentaNo.Helpers {
	public class MyInverseVisibilityConverter1 : MvxValueConverter<bool, MvxVisibility> {
		protected override MvxVisibility Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return value ? MvxVisibility.Collapsed : MvxVisibility.Visible;
		}
	}
}
