/*
 * Builds the same singular or plural "… LEFT" unit labels as MeasureLeftConverter, but reads the
 * unit, the remaining amount and the unlimited flag from one bound product item instead of a
 * parameter.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ZentaNo.ViewModels;

namespace ZentaNo.Helpers
{
    public class MeasureLeftTabletConverter : MvxValueConverter<MyProductItemViewModel, string>
    {
        protected override string Convert(MyProductItemViewModel value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // Measure is read only after this check, so an unlimited item may have no Measure.
            if (value.IsUnlimited)
            {
                return string.Empty;
            }

            // Exactly 1 remaining picks the singular, so 1 with "gb" gives "GIGABYTE LEFT", while
            // 2 gives "GIGABYTES LEFT".
            if (value.RemainingAmount == 1)
            {
                switch (value.Measure.ToUpper())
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
                    // Unrecognised units are upper-cased and suffixed the same way in both
                    // branches.
                    default:
                        return value.Measure.ToUpper() + " LEFT";
                }
            }

            switch (value.Measure.ToUpper())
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
                    return value.Measure.ToUpper() + " LEFT";
            }
        }
    }
}
