/*
 * Formats an optional timestamp as its time, then " on ", then its date, or returns an empty
 * string when no value is present.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ZentaNo.Helpers
{
    public class ContentServicesTimeAndDateConverter : MvxValueConverter<DateTime?, string>
    {
        protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            if (value.HasValue)
            {
                var time = value?.ToString("HH:mm");
                // The '/' in this pattern is the current culture's date separator, not a fixed
                // slash.
                var date = value?.ToString("yyyy/MM/dd");

                return time + " on " + date;
            }

            return string.Empty;
        }
    }

}
