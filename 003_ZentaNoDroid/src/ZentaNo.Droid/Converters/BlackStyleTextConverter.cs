/*
 * Turns a bound string into spannable text for MvvmCross bindings; when a format parameter is
 * given, the value is inserted into it and only that inserted part is coloured black.
 */
namespace ZentaNo.Droid.Converters
{
    using Android.App;
    using Android.Text;
    using MvvmCross.Platform;
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.Droid.Platform;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using ZentaNo.Droid.Helpers;
    using Android.Support.V4.Content;

    [Category("MVX Value Converters")]
    public class BlackStyleTextConverter : MvxValueConverter<string, SpannableStringBuilder>
    {
        protected override SpannableStringBuilder Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (parameter != null)
            {
                // The first "{" marks where the value lands, so with parameter "Hi {0}!" and value
                // "Ann" the black range runs from 3 to 6; this relies on the placeholder being the
                // first brace.
                var size = parameter.ToString().IndexOf("{", StringComparison.InvariantCulture);
                var size2 = size + value.Length;
                return StyleTextHelper.StyleText(activity, string.Format(parameter.ToString(), value), size, size2, Resource.Color.color_black, false, false);
            }

            // Without a parameter the value comes back unstyled.
            return new SpannableStringBuilder(value);
        }
    }
}
