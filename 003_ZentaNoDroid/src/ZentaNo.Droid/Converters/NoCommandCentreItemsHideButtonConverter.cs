/*
 * Shows a view only when the command centre menu holds nothing but its empty-state placeholder
 * item.
 */
namespace ZentaNo.Droid.Converters
{
    using MvvmCross.Platform.Converters;
    using MvvmCross.Platform.UI;
    using MvvmCross.Plugins.Visibility;
    using System;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using ZentaNo.Models;
    using ZentaNo.Enumerations;

    [Category("MVX Value Converters")]
    public class NoCommandCentreItemsHideButtonConverter : MvxBaseVisibilityValueConverter<ObservableCollection<CommandCentreMenuItemViewModel>>
    {
        protected override MvxVisibility Convert(ObservableCollection<CommandCentreMenuItemViewModel> value, object parameter, CultureInfo culture)
        {
            // A null collection makes ?. yield a null count, which is not 1; a single item of
            // another type, or several items, also collapses the view.
            if (value?.Count == 1 && value[0].CommandCentreMenuItemType == CommandCentreMenuItemType.NoCommandCentreItems)
            {
                return MvxVisibility.Visible;
            }

            return MvxVisibility.Collapsed;
        }
    }
}
