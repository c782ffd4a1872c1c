// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Core): runs an action on the UI thread.
using System;

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }
}
