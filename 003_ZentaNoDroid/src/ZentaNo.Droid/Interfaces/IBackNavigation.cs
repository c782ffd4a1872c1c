using Android.Widget;

namespace ZentaNo.Droid.Interfaces
{
    /// <summary>
    /// An activity with a back button in its app bar, whose image its fragments set.
    /// </summary>
    public interface IBackNavigation
    {
        /// <summary>
        /// Exposed as the view itself, so callers change it directly.
        /// </summary>
        ImageView NavigationBackButton { get; }
    }
}
