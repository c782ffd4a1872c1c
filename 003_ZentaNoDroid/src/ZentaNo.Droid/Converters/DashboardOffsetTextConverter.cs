/*
 * Builds spannable text for bindings and, when the parameter parses as an integer width, attaches
 * a leading-margin span to indent the text.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.App;
    using Android.Graphics.Drawables;
    using Android.Text;
    using Android.Widget;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.Droid.Platform;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using ZentaNo.Droid.Helpers;
    using Android.Util;

    [Category("MVX Value Converters")]
    public class DashboardOffsetTextConverter : MvxValueConverter<string, SpannableStringBuilder>
    {
        protected override SpannableStringBuilder Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            int widthSpan = 0;
            // A missing or non-numeric parameter falls through to the plain text returned at the
            // end.
            if (parameter != null && int.TryParse(parameter.ToString(), out widthSpan))
            {
                var spannableString = new SpannableStringBuilder(value);

                //Measuring the width goes messy due to 1dip gap
                var sizeList = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 38, activity.Resources.DisplayMetrics);

                // The span covers only the second character, index 1 up to 2, so value needs at
                // least two characters for this range to be valid.
                spannableString.SetSpan(new LeadingMarginSpanner(widthSpan, sizeList), 1, 2, SpanTypes.ExclusiveExclusive);
                return spannableString;
            }

            return new SpannableStringBuilder(value);
        }
    }
}
