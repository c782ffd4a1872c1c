/*
 * Upper-cases the bound text using the current culture's casing rules, so "gb" becomes "GB".
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace ZentaNo.Helpers
{
    public class StringToUpperConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            return value.ToUpper();
        }
    }
}
