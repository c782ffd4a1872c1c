// Stand-in for MvvmCross (MvvmCross.Core.Navigation): the app imports this namespace but uses none of its types;
// this internal type only makes the namespace exist.
namespace MvvmCross.Core.Navigation
{
    internal static class MvxNavigationNamespace
    {
    }
}
