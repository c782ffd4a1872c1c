// Stand-in for MvvmCross 4.x (MvvmCross.Droid.Views): runs actions on the Android UI thread: at once when called on
// it, else posted to its looper.
using System;
using Android.App;
using Android.OS;
using MvvmCross.Platform.Core;

namespace MvvmCross.Droid.Views
{
    public class MvxAndroidMainThreadDispatcher : MvxMainThreadDispatcher
    {
        public override bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                ExceptionMaskedAction(action, maskExceptions);
                return true;
            }

            Application.SynchronizationContext.Post(_ => ExceptionMaskedAction(action, maskExceptions), null);
            return true;
        }
    }
}
