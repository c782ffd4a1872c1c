// Stand-in for what the Android system does around an app: it keeps the activity stack, starts activities from
// intents, drives their lifecycle, and pumps the one UI thread. This is the surface the device stand-in and the tests
// use:
//   ActivityHost.AppAssembly = typeof(SomeAppClass).Assembly;    // the app (its Resource class names resources)
//   var first = ActivityHost.StartActivity(ActivityHost.FindLauncherActivity(app));
//   ActivityHost.RunUntilIdle();                                  // pump the UI thread until nothing is left to do
//   ActivityHost.CurrentActivity / Dialogs / Toasts / ExternalIntents
//   ActivityHost.IdOf("login_button") / NameOf(id); ActivityHost.Tap(view); ActivityHost.EnterText(editText, "me");
//   ActivityHost.BackPress(); ActivityHost.SelectOptionsItem("home");
// The thread that first calls in becomes the UI thread; call everything from that thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static class ActivityHost
    {
        private static readonly List<Activity> _activities = new List<Activity>();
        private static readonly List<Dialog> _dialogs = new List<Dialog>();
        private static readonly List<string> _toasts = new List<string>();
        private static readonly List<Intent> _externalIntents = new List<Intent>();
        private static Application _application;

        // The app's assembly. Set it before starting; else the first started activity's assembly is taken.
        public static Assembly AppAssembly
        {
            get => ResourceTable.AppAssembly;
            set => ResourceTable.AppAssembly = value;
        }

        // The app's Application: its own [Application] class if it has one, else a plain one; made on first use.
        public static Application Application
        {
            get
            {
                if (_application == null)
                {
                    var type = AppAssembly?.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract
                        && t.GetCustomAttribute<ApplicationAttribute>() != null);
                    _application = type == null ? new Application() : CreateApplication(type);
                    _application.OnCreate();
                }
                return _application;
            }
        }

        // The top activity, the one the user sees; null when the app has no activity left.
        public static Activity CurrentActivity => _activities.LastOrDefault();

        // Dialogs showing now, oldest first; the last one is in front.
        public static IReadOnlyList<Dialog> Dialogs => _dialogs.ToList();

        // Every toast text shown, oldest first.
        public static IReadOnlyList<string> Toasts => _toasts.ToList();

        public static event EventHandler<string> ToastShown;

        // Intents for other apps (browser, dialer, mail): recorded, not run.
        public static IReadOnlyList<Intent> ExternalIntents => _externalIntents.ToList();

        public static event EventHandler<Intent> ExternalIntentStarted;

        // True when the app asked to go to the background (MoveTaskToBack) and nothing came to the front since.
        public static bool MovedToBack { get; private set; }

        // The [Activity(MainLauncher = true)] class of an app assembly.
        public static Type FindLauncherActivity(Assembly app)
        {
            return app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        }

        // Starts an activity now (as the launcher does): the current one pauses, the new one is created, started and
        // resumed; the old one then stops.
        public static Activity StartActivity(Type activityType, Intent intent = null)
        {
            Looper.MainLooper.BindToCurrentThread();
            if (AppAssembly == null)
                AppAssembly = activityType.Assembly;
            intent = intent ?? new Intent();
            intent.ComponentType = activityType;
            return Launch(intent, null, -1);
        }

        // Runs the UI thread's work until nothing is due, no async handler is pending, and nothing new arrived for
        // quietMilliseconds; work posted with a delay is waited for. False if timeoutMilliseconds passed first.
        public static bool RunUntilIdle(int timeoutMilliseconds = 10000, int quietMilliseconds = 50)
        {
            var looper = Looper.MainLooper;
            looper.BindToCurrentThread();
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            var quietSince = DateTime.UtcNow;
            while (true)
            {
                if (looper.RunOne())
                {
                    quietSince = DateTime.UtcNow;
                    continue;
                }
                var now = DateTime.UtcNow;
                if (looper.IsEmpty && looper.PendingOperations == 0 && (now - quietSince).TotalMilliseconds >= quietMilliseconds)
                    return true;
                if (now >= deadline)
                    return false;
                looper.WaitForWork((int)Math.Max(1, Math.Min(quietMilliseconds, (deadline - now).TotalMilliseconds)));
            }
        }

        // The back key: the front dialog gets it if one shows, else the current activity.
        public static void BackPress()
        {
            var dialog = _dialogs.LastOrDefault();
            var drawer = OpenDrawer(CurrentActivity?.Window.DecorView);
            if (dialog != null)
                dialog.OnBackPressed();
            else if (drawer != null)
                drawer.CloseDrawers();
            else
                CurrentActivity?.OnBackPressed();
        }

        private static global::Android.Support.V4.Widget.DrawerLayout OpenDrawer(View view)
        {
            if (view is global::Android.Support.V4.Widget.DrawerLayout drawer && drawer.HasOpenDrawer)
                return drawer;
            var group = view as ViewGroup;
            for (var i = 0; group != null && i < group.ChildCount; i++)
            {
                var found = OpenDrawer(group.GetChildAt(i));
                if (found != null)
                    return found;
            }
            return null;
        }

        public static int IdOf(string idName)
        {
            if (idName.StartsWith("android:"))
                return ResourceTable.GetId("android", "id", idName.Substring(8));
            return ResourceTable.GetId(null, "id", idName);
        }

        // The resource name of an id ("login_button"), or null.
        public static string NameOf(int id) => id == -1 || id == 0 ? null : ResourceTable.NameOf(id);

        // Shown and not laid out beside the screen (the other pages of a pager and closed drawers lie to its sides).
        public static bool IsVisibleToUser(View view)
        {
            if (view == null || !view.IsShown)
                return false;
            var location = new int[2];
            view.GetLocationInWindow(location);
            var screenWidth = view.Window?.DecorView.Width ?? 0;
            if (screenWidth <= 0)
                return true;
            return location[0] + Math.Max(view.Width, 1) > 0 && location[0] < screenWidth;
        }

        // A tap: clicks the view if it is shown and enabled (a checkable view toggles). False if it could not be tapped.
        public static bool Tap(View view)
        {
            if (view == null || !view.IsShown || !view.Enabled)
                return false;
            if (view.Focusable || view.FocusableInTouchMode)
                view.RequestFocus();
            if (view is ICheckable checkable && !(view is Button && !(view is CompoundButton)))
                checkable.Toggle();
            view.PerformClick();
            return true;
        }

        // Types into a text field: focuses it and sets its text (text-changed events fire as for the keyboard).
        public static bool EnterText(View view, string text)
        {
            if (!(view is TextView field) || !view.IsShown || !view.Enabled)
                return false;
            view.RequestFocus();
            field.Text = text;
            return true;
        }

        // Picks an options-menu item (or "home" for the toolbar's up button) on the current activity.
        public static bool SelectOptionsItem(string idName)
        {
            var activity = CurrentActivity;
            if (activity == null)
                return false;
            var id = idName == "home" ? global::Android.Resource.Id.Home : IdOf(idName);
            var item = activity.OptionsMenu?.FindItem(id) ?? new MenuItem(0, id, idName);
            return activity.PerformOptionsItemSelected(item);
        }

        // Ends every activity and dialog, drops the queued UI work and forgets the recorded toasts and intents (between
        // tests).
        public static void Reset()
        {
            foreach (var dialog in _dialogs.ToList())
                dialog.Dismiss();
            foreach (var activity in Enumerable.Reverse(_activities.ToList()))
                Destroy(activity);
            _activities.Clear();
            _dialogs.Clear();
            _toasts.Clear();
            _externalIntents.Clear();
            MovedToBack = false;
            Looper.MainLooper.Clear();
        }

        // --- called by the framework classes ---

        internal static void QueueStart(Intent intent, Context from, int requestCode = -1)
        {
            var copy = new Intent(intent);
            Looper.MainLooper.Post(() => Launch(copy, from as Activity, requestCode));
        }

        internal static void QueueFinish(Activity activity) => Looper.MainLooper.Post(() => FinishNow(activity));

        internal static bool MoveTaskToBack()
        {
            var top = CurrentActivity;
            if (top != null && top.State == ActivityState.Resumed)
            {
                top.PerformPause();
                top.PerformStop();
            }
            MovedToBack = true;
            return true;
        }

        internal static void DialogShown(Dialog dialog)
        {
            if (!_dialogs.Contains(dialog))
                _dialogs.Add(dialog);
        }

        internal static void DialogDismissed(Dialog dialog) => _dialogs.Remove(dialog);

        internal static void ToastMade(string text)
        {
            _toasts.Add(text);
            ToastShown?.Invoke(null, text);
        }

        private static Activity Launch(Intent intent, Activity from, int requestCode)
        {
            if (intent.ComponentType == null)
            {
                _externalIntents.Add(intent);
                ExternalIntentStarted?.Invoke(null, intent);
                return null;
            }
            MovedToBack = false;
            var type = intent.ComponentType;
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var launchMode = attribute?.LaunchMode ?? LaunchMode.Multiple;
            var top = CurrentActivity;
            var flags = intent.Flags;
            var clearTask = (flags & ActivityFlags.ClearTask) != 0 && (flags & ActivityFlags.NewTask) != 0;

            if (!clearTask && top != null && top.GetType() == type && !top.IsFinishing
                && (launchMode == LaunchMode.SingleTop || launchMode == LaunchMode.SingleTask || (flags & ActivityFlags.SingleTop) != 0))
            {
                Redeliver(top, intent);
                return top;
            }
            var existing = _activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            if (!clearTask && existing != null && (launchMode == LaunchMode.SingleTask || launchMode == LaunchMode.SingleInstance || (flags & ActivityFlags.ClearTop) != 0))
            {
                var above = _activities.Skip(_activities.IndexOf(existing) + 1).ToList();
                if (top != null && top.State == ActivityState.Resumed)
                    top.PerformPause();
                foreach (var activity in Enumerable.Reverse(above))
                    Destroy(activity);
                existing.PerformNewIntent(intent);
                existing.Intent = intent;
                BringToFront(existing);
                return existing;
            }

            if (top != null && top.State == ActivityState.Resumed)
                top.PerformPause();
            var created = (Activity)Activator.CreateInstance(type, true);
            created.AttachToHost(intent);
            created.CallerRequestCode = requestCode;
            created.Caller = from;
            _activities.Add(created);
            created.PerformCreate(null);
            if (!created.IsFinishing)
            {
                created.PerformStart();
                created.PerformPostCreate(null);
                created.PerformResume();
            }
            var below = _activities.Where(a => a != created).ToList();
            foreach (var activity in below)
            {
                var noHistory = activity.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true
                    || (activity.Intent != null && (activity.Intent.Flags & ActivityFlags.NoHistory) != 0);
                if (clearTask || activity.IsFinishing || noHistory)
                    Destroy(activity);
                else if (activity.State == ActivityState.Paused)
                    activity.PerformStop();
            }
            return created;
        }

        private static void Redeliver(Activity activity, Intent intent)
        {
            var resumed = activity.State == ActivityState.Resumed;
            if (resumed)
                activity.PerformPause();
            activity.PerformNewIntent(intent);
            activity.Intent = intent;
            BringToFront(activity);
        }

        private static void BringToFront(Activity activity)
        {
            if (activity.State == ActivityState.Stopped)
                activity.PerformRestart();
            if (activity.State != ActivityState.Resumed)
                activity.PerformResume();
        }

        private static void FinishNow(Activity activity)
        {
            if (!_activities.Contains(activity))
                return;
            var wasTop = CurrentActivity == activity;
            if (activity.State == ActivityState.Resumed)
                activity.PerformPause();
            _activities.Remove(activity);
            if (wasTop)
            {
                var next = CurrentActivity;
                if (next != null)
                {
                    if (activity.Caller == next && activity.CallerRequestCode >= 0)
                        next.PerformActivityResult(activity.CallerRequestCode, activity.ResultCode, activity.ResultData);
                    BringToFront(next);
                }
            }
            Destroy(activity);
        }

        private static void Destroy(Activity activity)
        {
            _activities.Remove(activity);
            foreach (var dialog in _dialogs.Where(d => d.OwnerActivity == activity).ToList())
                _dialogs.Remove(dialog);
            if (activity.State == ActivityState.Resumed)
                activity.PerformPause();
            if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started || activity.State == ActivityState.Created)
                activity.PerformStop();
            if (!activity.IsDestroyed)
                activity.PerformDestroy();
        }

        private static Application CreateApplication(Type type)
        {
            var handleConstructor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
            var application = handleConstructor != null
                ? (Application)handleConstructor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                : (Application)Activator.CreateInstance(type, true);
            return application;
        }
    }
}
