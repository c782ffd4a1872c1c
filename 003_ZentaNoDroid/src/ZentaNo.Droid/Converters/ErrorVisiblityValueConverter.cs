using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ZentaNo.Models;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// True (visible) when a field has a validation error with a message.
    /// </summary>
    public class ErrorVisiblityValueConverter : MvxValueConverter<TValidationError, bool>
    {
        protected override bool Convert(TValidationError value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrWhiteSpace(value?.Message);
        }
    }
}
