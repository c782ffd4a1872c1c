/*
 * Shows the bound view only when the string is null or empty and uses Gone otherwise, which suits
 * a placeholder for missing text.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.Runtime;
    using Android.Views;
    using MvvmCross.Platform.Converters;
    using System;

    [Preserve(AllMembers = true)]
    public class StringPresenceToVisibilityConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // IsNullOrEmpty is called as an extension method, so a null value can be passed to it.
            if (value.IsNullOrEmpty())
            {
                return ViewStates.Visible;
            }
            else
            {
                return ViewStates.Gone; 
            }
        }
    }
}
