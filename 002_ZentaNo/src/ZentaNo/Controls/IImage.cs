/*
 * An interface with no members, so implementing it requires no code at all.
 */
namespace ZentaNo.Controls
{
    public interface IImage
    {
    }
}
