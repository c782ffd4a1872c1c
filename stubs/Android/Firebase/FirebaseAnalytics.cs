// Stand-in for Firebase Analytics: nothing is sent; the screens and events the app reports are kept in memory (in
// order) so a test can read them.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics _instance = new FirebaseAnalytics();
        private readonly List<string> _screens = new List<string>();
        private readonly List<(string Name, Bundle Parameters)> _events = new List<(string, Bundle)>();

        private FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context) => _instance;

        public IReadOnlyList<string> Screens => _screens;

        public IReadOnlyList<(string Name, Bundle Parameters)> Events => _events;

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride) => _screens.Add(screenName);

        public void LogEvent(string name, Bundle parameters) => _events.Add((name, parameters));

        public void SetUserProperty(string name, string value)
        {
        }

        public void SetUserId(string id)
        {
        }

        public void SetAnalyticsCollectionEnabled(bool enabled)
        {
        }
    }
}
