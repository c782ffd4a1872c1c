/*
 * Shows a bound view only when a date is set; a null date makes the view Invisible, which hides it
 * but keeps its space so nearby views do not shift.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.Views;
    using MvvmCross.Platform.Converters;
    using System;
    using System.ComponentModel;
    using System.Globalization;

    [Category("MVX Value Converters")]
    public class DateTimeNotBlankInitConverter : MvxValueConverter<DateTime?, ViewStates>
    {
        protected override ViewStates Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                return ViewStates.Visible;
            }

            return ViewStates.Invisible;
        }
    }
}
