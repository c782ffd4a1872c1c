/*
 * An empty interface that places no requirements on the classes implementing it.
 */
namespace ZentaNo.Controls
{
    public interface IView
    {
    }
}
