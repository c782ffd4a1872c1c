/*
 * Turns a unit abbreviation into an upper-case "… LEFT" label, choosing the singular or plural
 * form from the remaining amount of the product passed as the binding parameter.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ZentaNo.ViewModels;

namespace ZentaNo.Helpers
{
    public class MeasureLeftConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // The parameter must be a MyProductDetailViewModel; the unit text itself comes in as
            // the value.
            MyProductDetailViewModel selectedProduct = parameter as MyProductDetailViewModel;

            // Unlimited products get no label at all.
            if (selectedProduct.IsUnlimited)
            {
                return string.Empty;
            }

            // Only exactly 1 takes the singular form, so 0, 1.5 or 2 all take the plural labels
            // below.
            if (selectedProduct.RemainingAmount == 1)
            {
                switch (value.ToUpper())
                {
                    case "B":
                        return "BYTE LEFT";
                    case "KB":
                        return "KILOBYTE LEFT";
                    case "MB":
                        return "MEGABYTE LEFT";
                    case "GB":
                        return "GIGABYTE LEFT";
                    case "TB":
                        return "TERABYTE LEFT";
                    // Unknown units pass through upper-cased, so "mins" gives "MINS LEFT", with no
                    // singular form.
                    default:
                        return value.ToUpper() + " LEFT";
                }
            }

            switch (value.ToUpper())
            {
                case "B":
                    return "BYTES LEFT";
                case "KB":
                    return "KILOBYTES LEFT";
                case "MB":
                    return "MEGABYTES LEFT";
                case "GB":
                    return "GIGABYTES LEFT";
                case "TB":
                    return "TERABYTES LEFT";
                default:
                    return value.ToUpper() + " LEFT";
            }
        }
    }
}
