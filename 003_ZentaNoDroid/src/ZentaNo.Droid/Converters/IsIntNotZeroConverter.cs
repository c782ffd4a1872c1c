/*
 * Turns an integer into a flag that is false only for zero, so negative values count as true.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using Android.Runtime;
    using System;
    using System.Globalization;

    [Preserve(AllMembers = true)]
    public class IsIntNotZeroConverter : MvxValueConverter<int, bool>
    {
        protected override bool Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != 0;
        }
    }
}
