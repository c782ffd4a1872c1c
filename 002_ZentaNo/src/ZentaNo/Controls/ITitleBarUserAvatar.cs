/*
 * A control with an avatar image, an avatar name and the linked PrirodexUser.
 */
using ZentaNo.Models;

namespace ZentaNo.Controls
{
    public interface ITitleBarUserAvatar : IControl
    {
        IImage AvatarImage { get; set; }
        string AvatarName { get; set; }
        PrirodexUser AvatarPrirodexUser { get; set; }
    }
}
