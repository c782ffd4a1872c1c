// Stand-in for Firebase Analytics: nothing is sent; the screens the app reports are only kept in memory, in order.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics _instance = new FirebaseAnalytics();
        private readonly List<string> _screens = new List<string>();

        private FirebaseAnalytics()
        {
        }

        public static FirebaseAnalytics GetInstance(Context context) => _instance;

        public void SetCurrentScreen(Activity activity, string screenName, string screenClassOverride) => _screens.Add(screenName);
    }
}
