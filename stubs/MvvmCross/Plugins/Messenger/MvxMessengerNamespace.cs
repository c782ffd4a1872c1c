// Stand-in for MvvmCross 4.x (MvvmCross.Plugins.Messenger): the app imports this namespace but uses none of its types;
// this internal type only makes the namespace exist.
namespace MvvmCross.Plugins.Messenger
{
    internal static class MvxMessengerNamespace
    {
    }
}
