/*
 * Reads the unlimited flag and the remaining amount from one bound product item, giving
 * "Unlimited" or the amount's default text, so 1.5 shows as "1.5".
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Helpers
{
    public class UnlimitedTextTabletConverter : MvxValueConverter<MyProductItemViewModel, string>
    {
        protected override string Convert(MyProductItemViewModel value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            if (value.IsUnlimited)
            {
                return "Unlimited";
            }
            else
            {
                return value.RemainingAmount.ToString();
            }
        }
    }
}
