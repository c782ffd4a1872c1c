/*
 * An interface with no members: implementing it adds nothing to a type's contract.
 */
namespace ZentaNo.Controls
{
    public interface IButtonFloatingActionChild
    {
    }
}
