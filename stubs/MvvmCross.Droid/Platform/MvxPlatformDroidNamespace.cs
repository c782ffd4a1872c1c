// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Droid): the app imports this namespace but uses none of its types;
// this internal type only makes the namespace exist.
namespace MvvmCross.Platform.Droid
{
    internal static class MvxPlatformDroidNamespace
    {
    }
}
