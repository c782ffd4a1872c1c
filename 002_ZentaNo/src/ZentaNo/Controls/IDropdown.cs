/*
 * A control with a settable list of string items and a hidden flag.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IDropdown: IControl
    {
        List<string> ItemSource { get; set; }
        bool Hidden { get; set; }
    }
}
