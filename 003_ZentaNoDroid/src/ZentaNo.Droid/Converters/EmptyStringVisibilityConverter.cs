using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// Shows a view when its text is not empty. An empty text hides it: gone (no room kept) when the parameter is true,
    /// invisible otherwise.
    /// </summary>
    public class EmptyStringVisibilityConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return ViewStates.Visible;
            }

            return (parameter as bool? ?? false) ? ViewStates.Gone : ViewStates.Invisible;
        }
    }
}
