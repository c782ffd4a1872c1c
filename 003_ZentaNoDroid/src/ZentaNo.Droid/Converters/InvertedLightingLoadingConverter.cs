/*
 * Shows the bound view only while the loading state is Busy and collapses it in all other states,
 * the reverse of LightingLoadingConverter, so paired views swap during a load.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.UI;
    using MvvmCross.Plugins.Visibility;
    using System.ComponentModel;
    using System.Globalization;
    using ZentaNo.Enumerations;

    [Category("MVX Value Converters")]
    public class InvertedLightingLoadingConverter : MvxBaseVisibilityValueConverter<LoadingStateType>
    {
        protected override MvxVisibility Convert(LoadingStateType value, object parameter, CultureInfo culture)
        {
            return value != LoadingStateType.Busy ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
