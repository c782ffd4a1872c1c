/*
 * Converts a flag into an Android view state: true shows the view, while false uses Gone so the
 * view takes no layout space.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.Views;
    using MvvmCross.Platform.Converters;
    using System;

    public class DashboardIfTrueVisibleConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == true)
            {
                return ViewStates.Visible;
            }

            return ViewStates.Gone;
        }
    }
}
