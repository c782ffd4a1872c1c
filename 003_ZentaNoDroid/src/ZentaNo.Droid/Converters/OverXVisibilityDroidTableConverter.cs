using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Platform.Converters;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Converters
{
    /// <summary>
    /// Shows a product's "over N bundles" label when its free resources are in more than one bundle.
    /// </summary>
    public class OverXVisibilityDroidTableConverter : MvxValueConverter<MyProductItemViewModel, ViewStates>
    {
        protected override ViewStates Convert(MyProductItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.HasNoFreeResources || value.Count <= 1)
            {
                return ViewStates.Gone;
            }

            return ViewStates.Visible;
        }
    }
}
