/*
 * Maps a quick-link key to the bitmap of its bundled icon drawable, with resources resolved
 * through the current top activity.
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
    using Android.Graphics.Drawables;
    using Android.Support.V4.Content;

    [Category("MVX Value Converters")]
    public class MapToQuickLinkImageConverter : MvxValueConverter<string, Bitmap>
    {
        protected override Bitmap Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // The top activity supplies the context for every resource lookup below, so this must
            // run while an activity is current.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            // Keys are lower-cased first, so "^TopUp" and "^topup" land in the same case; value
            // must be non-null.
            var type = value.ToLower();

            // Each key starts with a caret; "^shop" maps to the products icon and "^gethelp" to
            // the help icon, while the rest share their drawable's name.
            switch (type)
            {
                case "^topup":
                    // Each icon resource must be a bitmap drawable, since the as-cast result is
                    // read directly.
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Top_Up) as BitmapDrawable).Bitmap;
                case "^mybill":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_My_Bill) as BitmapDrawable).Bitmap;
                case "^vouchers":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Vouchers) as BitmapDrawable).Bitmap;
                case "^coverage":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Coverage) as BitmapDrawable).Bitmap;
                case "^login":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Login) as BitmapDrawable).Bitmap;
                case "^wifi":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Wifi) as BitmapDrawable).Bitmap;
                case "^viewusage":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_View_Usage) as BitmapDrawable).Bitmap;
                case "^stores":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Stores) as BitmapDrawable).Bitmap;
                case "^shop":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Products) as BitmapDrawable).Bitmap;
                case "^gethelp":
                    return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Help) as BitmapDrawable).Bitmap;
            }

            // Any key not listed falls back to the top-up icon, so the binding gets an image
            // rather than null.
            return (ContextCompat.GetDrawable(activity, Resource.Drawable.Quick_Link_Top_Up) as BitmapDrawable).Bitmap;
        }
    }
}
