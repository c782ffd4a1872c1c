/*
 * Binding converter that turns a success flag into a bitmap by decoding either the success or the
 * fail drawable from the resources of the current top Android activity, which it gets from
 * MvvmCross.
 */
using Android.App;
using Android.Graphics;
using Android.Runtime;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Droid.Platform;
using System;
using System.ComponentModel;
using System.Globalization;

namespace ZentaNo.Droid.Converters
{
    [Category("MVX Value Converters")]
    public class SucessFailureImageValueConverter : MvxValueConverter<bool /* Is Sucess */, Bitmap>
    {
        #region Methods

        protected override Bitmap Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            // Each call decodes a new bitmap using the resources of whichever activity is on top
            // at that moment.
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (value == true)
            {
                return (BitmapFactory.DecodeResource(activity.Resources, Resource.Drawable.Success_Icon));
            }

            // A false flag falls through to the fail icon.
            return (BitmapFactory.DecodeResource(activity.Resources, Resource.Drawable.Fail_Icon));
        }
        #endregion
    }
}
