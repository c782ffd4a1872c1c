// Stand-in for MvvmCross 4.x (MvvmCross.Plugins.Visibility): turns an MvxVisibility into the platform's own
// visibility value (ViewStates on Android); the platform registers it in the IoC container.
using MvvmCross.Platform.UI;

namespace MvvmCross.Plugins.Visibility
{
    public interface IMvxNativeVisibility
    {
        object ToNative(MvxVisibility visibility);
    }
}
