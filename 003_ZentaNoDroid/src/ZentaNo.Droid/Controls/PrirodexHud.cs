/*
 * Shows one app-wide loading dialog and takes it down again, optionally after a timeout. Show
 * first dismisses any dialog still up, then creates and shows a PrirodexLoaderDialog on the UI
 * thread. With a positive timeout, a background task waits on waitDismiss and dismisses the dialog
 * itself if nothing signals first. DismissCurrent detaches CurrentDialog under _dialogLock, sets
 * waitDismiss so a pending timeout task wakes without acting, and runs hide-and-dismiss on the UI
 * thread. Shared lazily creates the single instance.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.App;
using System.Threading;
using ZentaNo.Droid.ModalPopups;


namespace ZentaNo.Droid.Controls
{
    public class PrirodexHud
    {
        /// <summary>
        /// Set by DismissCurrent and reset once the dialog has closed; the timeout task reads a
        /// signal as an earlier dismissal.
        /// </summary>
        private ManualResetEvent waitDismiss = new ManualResetEvent(false);
        private readonly object _dialogLock = new object();

        #region declaration
        
        private static PrirodexHud _shared;
        public static PrirodexHud Shared => _shared ?? (_shared = new PrirodexHud());
        public Dialog CurrentDialog { get; private set; }
        #endregion

        private PrirodexHud()
        { }

        public void Show(Context context, TimeSpan? timeout = null)
        {
            showStatus(context, timeout);
        }

        public void Dismiss(Context context = null)
        {
            DismissCurrent(context);
        }

        private void showStatus(Context context, TimeSpan? timeout = null)
        {
            // A null timeout becomes zero, and zero starts no auto-dismiss task.
            if (timeout == null)
            {
                timeout = TimeSpan.Zero;
            }

            DismissCurrent(context);
         

            if (CurrentDialog != null)
            {
                DismissCurrent(context);
            }

            lock(_dialogLock)
            {
                PrirodexHud.Shared.SetupDialog(context);

                if (timeout > TimeSpan.Zero)
                {
                    Task.Factory.StartNew(() =>
                    {
                        // With a 5-second timeout and Dismiss called after 2 seconds, WaitOne
                        // returns true and nothing more happens. If Dismiss is never called,
                        // WaitOne returns false after 5 seconds and the dialog is dismissed here.
                        if (!waitDismiss.WaitOne(timeout.Value))
                        {
                            PrirodexHud.Shared.DismissCurrent(context);
                        };
                    }).ContinueWith(ct =>
                    {
                        var ex = ct.Exception;
                        if (ex != null)
                        {
                            Log.Error("PrirodexHUD", ex.ToString());
                        }
                    }, TaskContinuationOptions.OnlyOnFaulted);
                }
            }
        }

        private void SetupDialog(Context context)
        {
            // Send blocks until the UI thread has created and shown the dialog, so CurrentDialog
            // is set before the caller releases the lock.
            Application.SynchronizationContext.Send((state) =>
            {
                CurrentDialog = new PrirodexLoaderDialog(context);
                CurrentDialog.Show();
            }, null);
        }

        private void DismissCurrent(Context context = null)
        {
            Dialog dialog;
            lock (_dialogLock)
            {
                dialog = CurrentDialog;
                CurrentDialog = null;
            }

            if (dialog != null)
            {
                waitDismiss.Set();
                var actionDismiss = new Action(() =>
                {
                    dialog.Hide();
                    dialog.Dismiss();
                    waitDismiss.Reset();
                });

                if (Application.SynchronizationContext != null)
                {
                    Application.SynchronizationContext.Send((state) =>
                    {
                        actionDismiss();
                    }, null);
                    return;
                }

                // Without a synchronization context, the dialog's own activity is tried first and
                // then the passed context. If neither is an Activity, the dismiss action does not
                // run.
                if (dialog.Window != null && dialog.Window.Context != null)
                {
                    var activity = dialog.Window.Context as Activity;

                    if (activity != null)
                    {
                        activity.RunOnUiThread(actionDismiss);
                        return;
                    }
                }

                if (context != null)
                {
                    var activity = context as Activity;

                    if (activity != null)
                    {
                        activity.RunOnUiThread(actionDismiss);
                    }
                }
            }
        }
    }
}
