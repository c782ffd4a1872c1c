/*
 * Maps a loading state to visibility, keeping the bound view shown only while data is either not
 * yet requested or fully loaded.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.UI;
    using MvvmCross.Plugins.Visibility;
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using ZentaNo.Enumerations;

    [Category("MVX Value Converters")]
    public class BusyFetchingDataConverter : MvxBaseVisibilityValueConverter<LoadingStateType>
    {
        protected override MvxVisibility Convert(LoadingStateType value, object parameter, CultureInfo culture)
        {
            // Every other state, such as Busy, collapses the view while a fetch runs.
            return value != LoadingStateType.NotLoaded && value != LoadingStateType.Loaded ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
