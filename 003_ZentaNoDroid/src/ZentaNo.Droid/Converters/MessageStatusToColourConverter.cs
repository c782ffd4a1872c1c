/*
 * Gives an inbox message row its background drawable from its status: read messages get white and
 * any other status gets grey, with colours read through the current top activity.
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
    using ZentaNo.ViewModels;
    using Android.Support.V4.Content;

    [Category("MVX Value Converters")]
    public class MessageStatusToColourConverter : MvxValueConverter<InboxMessageStatus, ColorDrawable>
    {
        protected override ColorDrawable Convert(InboxMessageStatus value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            // Only Read is tested, so every other status value falls through to grey.
            if (value == InboxMessageStatus.Read)
            {
                // A new ColorDrawable is built on each call, so rows never share one drawable
                // instance.
                return new ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.color_white)));
            }

            return new ColorDrawable(new Android.Graphics.Color(ContextCompat.GetColor(activity, Resource.Color.color_grey_1)));
        }
    }
}
