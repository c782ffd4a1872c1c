/*
 * A view contract that holds a settable list of launch panel icons.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface ILaunchPanel : IView
    {
        List<ILaunchPanelIcon> Icons { get; set; }
    }
}
