/*
 * Shows the navigation bar logo only when the bound title equals one fixed string exactly;
 * NavBarTitleVisiblityConverter blanks the title text for that same string.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using Android.Views;

    [Category("MVX Value Converters")]
    public class NavBarLogoVisiblityConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == "Prirodex")
            {
                return ViewStates.Visible;
            }

            return ViewStates.Gone;
        }
    }
}
