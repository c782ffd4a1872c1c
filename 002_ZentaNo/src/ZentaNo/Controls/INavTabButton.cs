/*
 * Declares a memberless interface; any class may implement it without adding code.
 */
namespace ZentaNo.Controls
{
    public interface INavTabButton
    {
    }
}
