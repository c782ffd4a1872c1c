/*
 * Passes the navigation bar title through unchanged except for one fixed string, which becomes
 * empty; NavBarLogoVisiblityConverter shows the logo for that same string.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using System;
    using System.ComponentModel;
    using System.Globalization;

    [Category("MVX Value Converters")]
    public class NavBarTitleVisiblityConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == "Prirodex")
            {
                return string.Empty;
            }

            return value;
        }
    }
}
