// Stand-in for MvvmCross 4.x (MvvmCross.Plugins.Color): the app imports this namespace but uses none of its types;
// this internal type only makes the namespace exist.
namespace MvvmCross.Plugins.Color
{
    internal static class MvxColorNamespace
    {
    }
}
