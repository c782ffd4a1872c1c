using System;
using System.Globalization;
using Android.Graphics;
using Android.Support.V4.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid.Platform;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// Text colour for the share (percent) of a product's bundles left: red when less than a quarter is left, the usual
    /// dark text otherwise.
    /// </summary>
    public class ProgressColourConverter : MvxValueConverter<int, Color>
    {
        private const int LowPercentage = 25;

        protected override Color Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            var colour = value < LowPercentage ? Resource.Color.prirodex_light_red : Resource.Color.text_primary_dark;

            return new Color(ContextCompat.GetColor(activity, colour));
        }
    }
}
