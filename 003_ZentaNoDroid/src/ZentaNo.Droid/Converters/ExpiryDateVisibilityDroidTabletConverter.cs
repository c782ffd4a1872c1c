using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// Shows a product's expiry date when it has free resources in one bundle (several bundles have no one date: the
    /// "over N bundles" label is shown instead).
    /// </summary>
    public class ExpiryDateVisibilityDroidTabletConverter : MvxValueConverter<MyProductItemViewModel, ViewStates>
    {
        protected override ViewStates Convert(MyProductItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.HasNoFreeResources || value.Count > 1 || value.ExpiryDate == default(DateTime))
            {
                return ViewStates.Gone;
            }

            return ViewStates.Visible;
        }
    }
}
