/*
 * Formats an unread message count as badge text.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using System;

    public class InboxMessageCountConverter : MvxValueConverter<int, string>
    {
        protected override string Convert(int value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Counts above 99 keep only their first digit, so 150 and 1200 both show "1..";
            // smaller counts print as they are.
            if(value > 99)
            {
                return value.ToString().Substring(0, 1) + "..";
            }
            else
            {
                return $"{value}";
            }
        }
    }
}
