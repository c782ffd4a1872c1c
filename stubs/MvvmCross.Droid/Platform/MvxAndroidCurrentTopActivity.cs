// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Droid.Platform): the top activity, read from the Android host's
// activity stack (the activity being created counts as top from its OnCreate on; null when no activity is left).
using Android.App;

namespace MvvmCross.Platform.Droid.Platform
{
    public class MvxAndroidCurrentTopActivity : IMvxAndroidCurrentTopActivity
    {
        public Activity Activity => ActivityHost.CurrentActivity;
    }
}
