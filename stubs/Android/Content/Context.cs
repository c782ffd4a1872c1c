// Stand-in for android.content.Context and ContextWrapper: the app's access to its resources, assets, system
// services, preferences, broadcasts and to starting activities. Every context shares the one app environment: the
// resources and assets read from the app's own files (see Content/Res/AppResources.cs).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768,
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";
        public const string WindowService = "window";
        public const string LayoutInflaterService = "layout_inflater";
        public const string ClipboardService = "clipboard";
        public const string VibratorService = "vibrator";
        public const string TelephonyService = "phone";

        private static readonly Dictionary<string, SharedPreferences> _preferences = new Dictionary<string, SharedPreferences>();
        private static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> _receivers = new List<(BroadcastReceiver, IntentFilter, Context)>();
        private static InputMethodManager _inputMethodManager;
        private static ConnectivityManager _connectivityManager;
        private static WindowManager _windowManager;

        private LayoutInflater _inflater;

        protected Context()
        {
        }

        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public virtual Resources Resources => Resources.App;

        public virtual AssetManager Assets => AssetManager.App;

        public virtual Context ApplicationContext => Application.Context;

        public virtual string PackageName => AppManifest.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Instance;

        public virtual Java.IO.File FilesDir => Java.IO.File.AppDir("files");

        public virtual Java.IO.File CacheDir => Java.IO.File.AppDir("cache");

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return _inputMethodManager ?? (_inputMethodManager = new InputMethodManager());
                case ConnectivityService:
                    return _connectivityManager ?? (_connectivityManager = new ConnectivityManager());
                case WindowService:
                    return _windowManager ?? (_windowManager = new WindowManager());
                case LayoutInflaterService:
                    return _inflater ?? (_inflater = new LayoutInflater(this));
                default:
                    return null;
            }
        }

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public Java.Lang.ICharSequence GetText(int resId) => new Java.Lang.String(Resources.GetString(resId));

        public Drawable GetDrawable(int id) => Resources.GetDrawable(id);

        public int GetColor(int id) => Resources.GetColor(id);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);

        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray(null, attrs);

        // Activities are started by the host: the intent is queued on the UI thread, the host then creates the activity.
        public virtual void StartActivity(Intent intent) => ActivityHost.QueueStart(intent, this);

        public virtual void StartActivity(Intent intent, Bundle options) => StartActivity(intent);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (_preferences)
            {
                if (!_preferences.TryGetValue(name, out var preferences))
                    _preferences[name] = preferences = new SharedPreferences(name);
                return preferences;
            }
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (_receivers)
                _receivers.Add((receiver, filter, this));
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (_receivers)
                _receivers.RemoveAll(entry => entry.Receiver == receiver);
        }

        // Delivers the broadcast on the UI thread to every registered receiver whose filter has the intent's action.
        public virtual void SendBroadcast(Intent intent)
        {
            List<(BroadcastReceiver Receiver, IntentFilter Filter, Context Context)> targets;
            lock (_receivers)
                targets = _receivers.FindAll(entry => entry.Filter == null || entry.Filter.HasAction(intent.Action));
            foreach (var target in targets)
                Looper.MainLooper.Post(() => target.Receiver.OnReceive(target.Context, intent));
        }
    }

    public class ContextWrapper : Context
    {
        private Context _base;

        public ContextWrapper()
        {
        }

        public ContextWrapper(Context baseContext)
        {
            _base = baseContext;
        }

        protected ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public Context BaseContext => _base;

        // Services come from the base context (so a wrapper's own services, such as a layout inflater, show through).
        public override Java.Lang.Object GetSystemService(string name) => _base != null ? _base.GetSystemService(name) : base.GetSystemService(name);

        protected virtual void AttachBaseContext(Context baseContext)
        {
            _base = baseContext;
        }

        internal void Attach(Context baseContext) => AttachBaseContext(baseContext);
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper()
        {
        }

        public ContextThemeWrapper(Context baseContext, int themeResId) : base(baseContext)
        {
            ThemeResId = themeResId;
        }

        protected ContextThemeWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public int ThemeResId { get; private set; }

        public virtual void SetTheme(int resid) => ThemeResId = resid;
    }
}
