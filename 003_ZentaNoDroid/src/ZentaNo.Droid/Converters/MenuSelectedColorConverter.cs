/*
 * Colours a menu entry by selection state: selected entries get color_blue_2 and unselected ones
 * color_grey_3, read from resources through the current top activity.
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
    public class MenuSelectedColorConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (value == false)
            {
                // ContextCompat.GetColor returns a packed ARGB int, which the Color constructor
                // splits into channels for the binding target.
                return new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.color_grey_3));
            }

            return new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.color_blue_2));
        }
    }
}
