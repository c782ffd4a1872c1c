/*
 * Picks a drop-down item's text colour from an integer, reading colour resources through the
 * current top activity that MvvmCross tracks.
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
    using Android.Support.V4.Content;

    [Category("MVX Value Converters")]
    public class DropDownItemColorConverter : MvxValueConverter<int, Color>
    {
        protected override Color Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            // -1 alone gets black; every other value, including 0, gets the body text colour.
            if (value == -1)
            {
                return new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.color_black));
            }

            return new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.dh_body_text_color));
        }
    }
}
