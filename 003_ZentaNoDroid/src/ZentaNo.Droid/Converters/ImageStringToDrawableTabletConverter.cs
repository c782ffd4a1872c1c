/*
 * Maps a dashboard icon file name to a differently named tablet drawable and returns its bitmap,
 * or null when no such drawable exists.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.App;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Runtime;
    using Android.Support.V4.Content;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.Droid.Platform;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    [Preserve(AllMembers = true)]
    [Category("MVX Value Converters")]
    public class ImageStringToDrawableTabletConverter : MvxValueConverter<string, Bitmap>
    {
        protected override Bitmap Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            // Only the part before the first dot counts, so "ico_track_your_orders.png" and
            // "ico_track_your_orders" map alike; value must be non-null.
            var firstString = value.Split('.').FirstOrDefault();
            string imgName = "";

            // Each of the three known icon names is swapped for its tablet drawable name; any
            // other name leaves imgName empty.
            if (firstString == "ico_track_problem_tracking")
            {
                imgName = "problemtrack";
            }
            else if (firstString == "ico_track_your_orders")
            {
                imgName = "orders";
            }
            else if (firstString == "ico_track_appointment")
            {
                imgName = "appointments";
            }

            int resID = activity.Resources.GetIdentifier(imgName, "drawable", activity.PackageName);

            // A zero id means the lookup found nothing, so the binding receives null.
            if (resID == 0)
            {
                return null;
            }

            // The as-cast with ?. gives null instead of throwing when the drawable is not a
            // BitmapDrawable.
            return (ContextCompat.GetDrawable(activity, resID) as BitmapDrawable)?.Bitmap;
        }
    }
}
