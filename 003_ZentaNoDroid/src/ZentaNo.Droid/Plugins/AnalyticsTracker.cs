using Firebase.Analytics;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Plugins
{
    /// <summary>
    /// Reports the screens the user sees to Firebase Analytics, as the screen of the current top activity.
    /// </summary>
    public class AnalyticsTracker : IAnalyticsTracker
    {
        public void TrackView(string title)
        {
            var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            if (activity == null || string.IsNullOrEmpty(title))
            {
                return;
            }

            FirebaseAnalytics.GetInstance(activity).SetCurrentScreen(activity, title, null);
        }
    }
}
