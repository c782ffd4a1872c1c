/*
 * Picks a text size from a flag, the smaller size for true; the float carries no unit of its own,
 * so the unit comes from the binding property that receives it.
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

    [Preserve(AllMembers = true)]
    [Category("MVX Value Converters")]
    public class IsLitVideoTextSizeConverter : MvxValueConverter<bool, float>
    {
        protected override float Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (value)
            {
                return 20f; //20dp/sp
            }

            return 30f; //30dp/sp
        }
    }
}
