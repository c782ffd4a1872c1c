// Stand-in for MvvmCross 4.x (MvvmCross.Plugins.Visibility.Droid): MvxVisibility as Android's ViewStates, for the
// visibility converters (registered by MvxAndroidSetup as IMvxNativeVisibility).
using Android.Views;
using MvvmCross.Platform.UI;

namespace MvvmCross.Plugins.Visibility.Droid
{
    public class MvxDroidVisibility : IMvxNativeVisibility
    {
        public object ToNative(MvxVisibility visibility)
        {
            return ToViewStates(visibility);
        }

        public static ViewStates ToViewStates(MvxVisibility visibility)
        {
            switch (visibility)
            {
                case MvxVisibility.Visible:
                    return ViewStates.Visible;
                case MvxVisibility.Hidden:
                    return ViewStates.Invisible;
                default:
                    return ViewStates.Gone;
            }
        }
    }
}
