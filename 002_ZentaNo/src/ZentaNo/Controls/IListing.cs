/*
 * An empty interface: a class implementing it takes on no extra members.
 */
namespace ZentaNo.Controls
{
    public interface IListing
    {
    }
}
