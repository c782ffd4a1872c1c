// Stand-in for MvvmCross 4.x (MvvmCross.Plugins.Visibility): converters to visibility. A subclass says Visible,
// Hidden or Collapsed for a value; the result is the platform's value through the registered IMvxNativeVisibility
// (the MvxVisibility itself when none is registered).
using System;
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;

namespace MvvmCross.Plugins.Visibility
{
    public abstract class MvxBaseVisibilityValueConverter<T> : MvxValueConverter<T>
    {
        protected abstract MvxVisibility Convert(T value, object parameter, CultureInfo culture);

        protected override object Convert(T value, Type targetType, object parameter, CultureInfo culture)
        {
            var visibility = Convert(value, parameter, culture);
            IMvxNativeVisibility nativeVisibility;
            return Mvx.TryResolve(out nativeVisibility) ? nativeVisibility.ToNative(visibility) : visibility;
        }
    }

    public abstract class MvxBaseVisibilityValueConverter : MvxBaseVisibilityValueConverter<object>
    {
    }
}
