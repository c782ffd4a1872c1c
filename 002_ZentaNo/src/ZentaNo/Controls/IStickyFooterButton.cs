/*
 * A footer button that combines the control and button contracts and adds an icon image.
 */
using ZentaNo.ViewModels;

namespace ZentaNo.Controls
{
    public interface IStickyFooterButton: IControl, IButton
    {
        IImage Icon { get; set; }
    }
}
