/*
 * A control that holds its additional footer buttons in a settable list.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IStickyFooterMore: IControl
    {
        List<IStickyFooterButton> MoreButtons { get; set; }
    }
}
