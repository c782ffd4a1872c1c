/*
 * A control that groups a settable list of radio buttons.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface IRadioButtonGroup: IControl
    {
        List<IRadioButton> RadioButtons { get; set; }

    }
}
