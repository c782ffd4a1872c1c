/*
 * A control that holds a settable list of text fields.
 */
using System.Collections.Generic;

namespace ZentaNo.Controls
{
    public interface ITextFieldAdd: IControl
    {
        List<ITextField> TextFields { get; set; }
    }
}
