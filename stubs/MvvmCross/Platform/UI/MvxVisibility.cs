// Stand-in for MvvmCross 4.x (MvvmCross.Platform.UI): the platform-neutral visibility of a view.
namespace MvvmCross.Platform.UI
{
    public enum MvxVisibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
