// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Core): the plain main-thread dispatcher, which runs the action
// at once on the calling thread (a platform derives from it to post to its UI thread). A masked exception is
// written to standard error instead of being thrown.
using System;

namespace MvvmCross.Platform.Core
{
    public class MvxMainThreadDispatcher : IMvxMainThreadDispatcher
    {
        public virtual bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            ExceptionMaskedAction(action, maskExceptions);
            return true;
        }

        protected static void ExceptionMaskedAction(Action action, bool maskExceptions)
        {
            if (!maskExceptions)
            {
                action();
                return;
            }

            try
            {
                action();
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("mvx Error: exception masked in a main-thread action: {0}", exception);
            }
        }
    }
}
