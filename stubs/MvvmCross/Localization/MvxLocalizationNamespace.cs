// Stand-in for MvvmCross 4.x (MvvmCross.Localization): the app imports this namespace but uses none of its types;
// this internal type only makes the namespace exist.
namespace MvvmCross.Localization
{
    internal static class MvxLocalizationNamespace
    {
    }
}
