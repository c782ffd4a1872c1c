/*
 * A control with a settable text value and a mask string.
 */
namespace ZentaNo.Controls
{
    public interface ITextField: IControl
    {
        string Value { get; set; }
        string Mask { get; set; }
    }
}
