using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// The product's usage bar in words: the share of its bundles left ("75% LEFT"), "UNLIMITED", or "NO BUNDLES" when
    /// it has no free resources.
    /// </summary>
    public class MyProductProgressToTextTabletConverter : MvxValueConverter<MyProductItemViewModel, string>
    {
        protected override string Convert(MyProductItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value.HasNoFreeResources)
            {
                return "NO BUNDLES";
            }

            if (value.IsUnlimited)
            {
                return "UNLIMITED";
            }

            return $"{value.RemainingMinutesPercentage}% LEFT";
        }
    }
}
