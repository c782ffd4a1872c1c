// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Droid.Platform): the activity the user sees now.
using Android.App;

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}
