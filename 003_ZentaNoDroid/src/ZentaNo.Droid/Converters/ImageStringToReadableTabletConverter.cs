/*
 * Maps a dashboard icon file name to a fixed English caption for the tablet layout, returning an
 * empty string for any name it does not recognise.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.App;
    using Android.Runtime;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.Droid.Platform;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    [Preserve(AllMembers = true)]
    [Category("MVX Value Converters")]
    public class ImageStringToReadableTabletConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            // Everything after the first dot is ignored, so the file extension does not affect the
            // match; value must be non-null.
            var firstString = value.Split('.').FirstOrDefault();
            string text = "";

            // Matches are exact and case-sensitive, so "ICO_TRACK_APPOINTMENT" gets no caption.
            if (firstString == "ico_track_problem_tracking")
            {
                text = "Keep track of your logged issues";
            }
            else if (firstString == "ico_track_your_orders")
            {
                text = "Check the progress of you orders";
            }
            else if (firstString == "ico_track_appointment")
            {
                text = "Reschedule your appointment with a technician";
            }

            return text;
        }
    }
}
