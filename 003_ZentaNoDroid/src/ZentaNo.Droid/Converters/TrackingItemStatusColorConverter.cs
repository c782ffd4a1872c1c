/*
 * Colours a tracking status green when it is positive and not unknown, and grey otherwise, reading
 * colours through the current top activity.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.App;
    using Android.Graphics;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.Droid.Platform;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using ZentaNo.Enumerations;
    using Android.Support.V4.Content;

    [Category("Value Converters")]
    public class TrackingItemStatusColorConverter : MvxValueConverter<TrackingItemStatus, Color>
    {
        protected override Color Convert(TrackingItemStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            // Both flags are checked, so a status that is positive but also unknown still gets
            // grey, as does any status that is not positive.
            if (value.IsPositive && !value.IsUnknown)
            {
                return new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.color_green));
            }

            return new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.color_grey_1));
        }
    }
}
