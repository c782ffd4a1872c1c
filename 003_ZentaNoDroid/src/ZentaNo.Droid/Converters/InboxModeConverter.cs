/*
 * Chooses RelativeLayout parameters for an inbox element: true makes it wrap its content, false
 * fixes it to a narrow 10 dip width; both fill the parent's height.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.App;
    using Android.Util;
    using Android.Widget;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.Droid.Platform;
    using System;
    using System.ComponentModel;
    using System.Globalization;

    [Category("MVX Value Converters")]
    public class InboxModeConverter : MvxValueConverter<bool, RelativeLayout.LayoutParams>
    {
        protected override RelativeLayout.LayoutParams Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (value)
            {
                return new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.MatchParent);
            }

            // Dip is converted to pixels for the current screen, so 10 dip becomes 30 px at
            // density 3.0; the int cast drops any fraction.
            var dimensionsDots = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, activity.Resources.DisplayMetrics);
            return new RelativeLayout.LayoutParams(dimensionsDots, RelativeLayout.LayoutParams.MatchParent);
        }
    }
}
