/*
 * Records a view under its title string.
 */
namespace ZentaNo.Interfaces
{
    public interface IAnalyticsTracker
    {
        void TrackView(string title);
    }
}
