/*
 * Declares an empty interface; a class implementing it gains no members or obligations.
 */
namespace ZentaNo.Controls
{
    public interface ILaunchPanelIcon
    {
    }
}
