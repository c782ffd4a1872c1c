/*
 * Extends the common control contract with a settable link string for buttons.
 */
using ZentaNo.ViewModels;

namespace ZentaNo.Controls
{
    public interface IButton : IControl
    {
        string Link { get; set; }
    }
}
