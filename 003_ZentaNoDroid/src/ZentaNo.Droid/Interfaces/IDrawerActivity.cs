using Android.Support.V4.Widget;

namespace ZentaNo.Droid.Interfaces
{
    /// <summary>
    /// An activity with a side menu drawer, which its fragments close after a menu choice.
    /// </summary>
    public interface IDrawerActivity
    {
        /// <summary>
        /// Exposed as the layout itself, so fragments call its close methods.
        /// </summary>
        DrawerLayout DrawerLayout { get; }
    }
}
