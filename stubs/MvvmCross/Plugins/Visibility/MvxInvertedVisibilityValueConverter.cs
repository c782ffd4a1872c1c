// Stand-in for MvvmCross 4.x (MvvmCross.Plugins.Visibility): the inverse of MvxVisibilityValueConverter:
// Collapsed for a true value, Visible otherwise. Registered as "InvertedVisibility".
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;

namespace MvvmCross.Plugins.Visibility
{
    public class MvxInvertedVisibilityValueConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return MvxValueConversion.IsTrue(value) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
