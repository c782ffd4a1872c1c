// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Plugins): the app imports this namespace but uses none of its types;
// this internal type only makes the namespace exist.
namespace MvvmCross.Platform.Plugins
{
    internal static class MvxPluginNamespace
    {
    }
}
