/*
 * Colours an inbox message title by status: read titles use the body text colour, and any other
 * status uses color_blue_2.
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
    using ZentaNo.ViewModels;

    [Category("MVX Value Converters")]
    public class MessageTitleToColourConverter : MvxValueConverter<InboxMessageStatus, Color>
    {
        protected override Color Convert(InboxMessageStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            // This is the same Read test as MessageStatusToColourConverter, so a row's title
            // colour and background change together when its status changes.
            if (value == InboxMessageStatus.Read)
            {
                return new Color(Android.Support.V4.Content.ContextCompat.GetColor(activity, Resource.Color.dh_body_text_color));
            }

            return new Color(Android.Support.V4.Content.ContextCompat.GetColor(activity, Resource.Color.color_blue_2));
        }
    }
}
