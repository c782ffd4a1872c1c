/*
 * A control that holds a settable list of INavTabButton entries.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface INavTab: IControl
    {
        List<INavTabButton> Buttons { get; set; }
    }
}
