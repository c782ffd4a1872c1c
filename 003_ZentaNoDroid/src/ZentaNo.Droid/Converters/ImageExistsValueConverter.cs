/*
 * Reports whether a drawable named after an image file is bundled with the app, and shows the
 * bound view only when it is.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.App;
    using Android.Support.V4.Content;
    using Android.Views;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.Droid.Platform;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    [Category("MVX Value Converters")]
    public class ImageExistsValueConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            // The extension is stripped before lookup, so "logo.png" is searched as "logo"; value
            // must be non-null.
            var firstString = value.Split('.').FirstOrDefault();
            int resID = activity.Resources.GetIdentifier(firstString, "drawable", activity.PackageName);

            // GetIdentifier returns 0 when no resource has the name, which hides the view with
            // Gone.
            if (resID != 0)
            {
                return ViewStates.Visible;
            }

            return ViewStates.Gone;
        }
    }
}
