/*
 * Shows the bound view in every loading state except Busy, when it is collapsed;
 * InvertedLightingLoadingConverter does the reverse, so paired views swap during a load.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Plugins.Visibility;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using ZentaNo.Enumerations;

    [Category("MVX Value Converters")]
    public class LightingLoadingConverter : MvxBaseVisibilityValueConverter<LoadingStateType>
    {
        protected override MvvmCross.Platform.UI.MvxVisibility Convert(LoadingStateType value, object parameter, CultureInfo culture)
        {
            return value != LoadingStateType.Busy ? MvvmCross.Platform.UI.MvxVisibility.Visible : MvvmCross.Platform.UI.MvxVisibility.Collapsed;
        }
    }
}
