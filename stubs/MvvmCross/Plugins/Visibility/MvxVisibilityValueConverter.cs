// Stand-in for MvvmCross 4.x (MvvmCross.Plugins.Visibility): Visible for a true value (true, non-zero, non-empty
// text, any other object), Collapsed for false, zero, "" or null. Registered as "Visibility".
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.UI;

namespace MvvmCross.Plugins.Visibility
{
    public class MvxVisibilityValueConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return MvxValueConversion.IsTrue(value) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
