/*
 * Shows the view for counts above zero; zero or negative counts give Invisible, which hides the
 * view but keeps its space, unlike Gone.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.Views;
    using MvvmCross.Platform.Converters;
    using System;

    public class ItemCountVisibilityConverter : MvxValueConverter<int, ViewStates>
    {
        protected override ViewStates Convert(int value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value > 0)
            {
                return ViewStates.Visible;
            }
            else
            {
                return ViewStates.Invisible;
            }
        }
    }
}
