/*
 * A control that carries a left text string and a right text string.
 */
namespace ZentaNo.Controls
{
    public interface IToggleTextTab: IControl
    {
        string LeftText { get; set; }
        string RightText { get; set; }
    }
}
