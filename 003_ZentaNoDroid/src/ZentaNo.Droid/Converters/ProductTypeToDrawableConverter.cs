/*
 * Picks a product's header image as a bitmap: Broadband and one other listed type share the home
 * layout image, and every other product type gets the business layout image.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.App;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.Droid.Platform;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using ZentaNo.Enumerations;
    using Android.Support.V4.Content;

    [Category("MVX Value Converters")]
    public class ProductTypeToDrawableConverter : MvxValueConverter<ProductType, Bitmap>
    {
        protected override Bitmap Convert(ProductType value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            // Only these two enum values are tested, so all remaining types take the business
            // image below.
            if (value == ProductType.Broadband || value == ProductType.Prirodex)
            {
                var images = Android.Support.V4.Content.ContextCompat.GetDrawable(activity, Resource.Drawable.HomeLayout_Image);
                // The drawable must be a BitmapDrawable, since the as-cast result is read
                // directly.
                return (images as BitmapDrawable).Bitmap;
            }
            else
            {
                var images = Android.Support.V4.Content.ContextCompat.GetDrawable(activity, Resource.Drawable.BusinessLayout_Image);
                return (images as BitmapDrawable).Bitmap;
            }
        }
    }
}
