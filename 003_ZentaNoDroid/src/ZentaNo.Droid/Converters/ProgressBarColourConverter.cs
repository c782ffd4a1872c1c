using System;
using System.Globalization;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid.Platform;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// Progress bar drawable for the share (percent) of a product's bundles left, one colour for each quarter, as the
    /// personal dashboard's bars.
    /// </summary>
    public class ProgressBarColourConverter : MvxValueConverter<int, Drawable>
    {
        protected override Drawable Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (value < 25)
            {
                return ContextCompat.GetDrawable(activity, Resource.Drawable.progress_bar_25percent);
            }

            if (value < 50)
            {
                return ContextCompat.GetDrawable(activity, Resource.Drawable.progress_bar);
            }

            if (value < 75)
            {
                return ContextCompat.GetDrawable(activity, Resource.Drawable.progress_bar_2);
            }

            return ContextCompat.GetDrawable(activity, Resource.Drawable.progress_bar_3);
        }
    }
}
