// Stand-in for android.content.Context and ContextWrapper: the app's access to its resources, assets, system
// services, preferences and to starting activities. Every context shares the one app environment: the resources and
// assets read from the app's own files (see Content/Res/Resources.cs).
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0,
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string ConnectivityService = "connectivity";
        public const string WindowService = "window";
        public const string LayoutInflaterService = "layout_inflater";

        private static readonly Dictionary<string, SharedPreferences> _preferences = new Dictionary<string, SharedPreferences>();
        private static InputMethodManager _inputMethodManager;
        private static ConnectivityManager _connectivityManager;
        private static WindowManager _windowManager;

        private LayoutInflater _inflater;

        protected Context()
        {
        }

        public virtual Resources Resources => Resources.App;

        public virtual AssetManager Assets => AssetManager.App;

        public virtual Context ApplicationContext => Application.Context;

        public virtual string PackageName => AppManifest.PackageName;

        public virtual PackageManager PackageManager => PackageManager.Instance;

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

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);

        // Activities are started by the host: the intent is queued on the UI thread, the host then creates the activity.
        public virtual void StartActivity(Intent intent) => ActivityHost.QueueStart(intent, this);

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (_preferences)
            {
                if (!_preferences.TryGetValue(name, out var preferences))
                    _preferences[name] = preferences = new SharedPreferences(name);
                return preferences;
            }
        }
    }

    public class ContextWrapper : Context
    {
        private Context _base;

        public ContextWrapper()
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
    }
}
