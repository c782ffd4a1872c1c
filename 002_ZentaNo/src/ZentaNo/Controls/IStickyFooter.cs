/*
 * A control with a list of footer buttons and a separate control for more buttons.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IStickyFooter: IControl
    {
        List<IStickyFooterButton> Buttons { get; set; }
        IStickyFooterMore StickyFooterMore { get; set; }
    }
}
