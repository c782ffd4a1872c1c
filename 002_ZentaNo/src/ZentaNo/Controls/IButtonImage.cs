/*
 * A button contract that adds a settable image to the link.
 */
namespace ZentaNo.Controls
{
    public interface IButtonImage : IButton
    {
        IImage Image { get; set; }
    }
}
