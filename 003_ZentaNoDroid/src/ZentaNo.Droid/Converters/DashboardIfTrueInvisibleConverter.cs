/*
 * Converts a flag into an Android view state, the reverse of DashboardIfTrueVisibleConverter: true
 * removes the view with Gone, false shows it.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.Views;
    using System;
    using MvvmCross.Platform.Converters;

    public class DashboardIfTrueInvisibleConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == true)
            {
                return ViewStates.Gone;
            }

            return ViewStates.Visible;
        }
    }
}
