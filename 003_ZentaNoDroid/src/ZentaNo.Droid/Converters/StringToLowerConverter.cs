/*
 * Lower-cases a bound string with the current culture's rules, since parameterless ToLower is
 * culture-sensitive; value must be non-null.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using Android.Runtime;
    using System;
    using System.Globalization;

    [Preserve(AllMembers = true)]
    public class StringToLowerConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToLower();
        }
    }
}
