/*
 * Prefixes an amount with "R" using the double's default string form, so 12.5 becomes "R12.5" and
 * 10.0 becomes "R10".
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using Android.Runtime;
    using System;

    [Preserve(AllMembers = true)]
    public class ValueToRandConverter : MvxValueConverter<double, string>
    {
        protected override string Convert(double value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return $"R" + value;
        }
    }
}
