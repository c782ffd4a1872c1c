// Stand-in for android.app.Activity: one screen of the app. The host (ActivityHost) creates it from an Intent and
// drives its lifecycle (OnCreate, OnStart, OnPostCreate, OnResume, OnPause, OnStop, OnDestroy); it has a window
// with a content view, finds views by id, hosts android.app fragments, runs work on the UI thread, and StartActivity
// / Finish / OnBackPressed go back to the host.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Only Canceled is defined in this stub; Android's Result also has Ok (-1) and FirstUser (1).
    /// </summary>
    public enum Result
    {
        Canceled = 0,
    }

    public class Activity : ContextThemeWrapper, IFragmentTagHost
    {
        private Window _window;
        private FragmentManager _fragmentManager;
        private LayoutInflater _inflater;
        private string _title;

        public Activity()
        {
        }

        public Intent Intent { get; set; }

        public Window Window => _window ?? (_window = new Window(this));

        public override Context ApplicationContext => ActivityHost.Application;

        public virtual FragmentManager FragmentManager
        {
            get
            {
                if (_fragmentManager == null)
                {
                    _fragmentManager = new FragmentManager(this, null);
                    FollowState(_fragmentManager.Engine);
                }
                return _fragmentManager;
            }
        }

        // The state last dispatched to the fragments: a manager made later starts there, as Android's follows its activity.
        internal FragmentState FragmentsState { get; private set; }

        internal void FollowState(FragmentEngine engine)
        {
            if (FragmentsState != FragmentState.Initializing)
                engine.DispatchState(FragmentsState);
        }

        internal FragmentEngine AppFragments => _fragmentManager?.Engine;

        public LayoutInflater LayoutInflater => _inflater ?? (_inflater = (LayoutInflater)GetSystemService(LayoutInflaterService));

        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        public View CurrentFocus => Window.CurrentFocus;

        public Looper MainLooper => Looper.MainLooper;

        /// <summary>
        /// Only stored in this stub: setting it never rotates or recreates the activity as Android
        /// can.
        /// </summary>
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        // Where the activity is in its lifecycle (for the host and the tests).
        public ActivityState State { get; private set; } = ActivityState.Initialized;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnTitleChanged(value);
            }
        }

        /// <summary>
        /// This stub has no SetResult and nothing here assigns these, so a finished activity always
        /// reports Canceled with null data to its caller.
        /// </summary>
        public Result ResultCode { get; private set; } = Result.Canceled;

        public Intent ResultData { get; private set; }

        internal Activity Caller { get; set; }

        internal int CallerRequestCode { get; set; } = -1;

        protected virtual void OnTitleChanged(string title)
        {
        }

        public override Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
            {
                // As Android does: the base context's inflater (a wrapping context may give its own) cloned for this activity.
                if (_inflater == null)
                    _inflater = BaseContext?.GetSystemService(LayoutInflaterService) is LayoutInflater baseInflater ? baseInflater.CloneInContext(this) : new LayoutInflater(this);
                return _inflater;
            }
            return base.GetSystemService(name);
        }

        // --- content ---

        public virtual void SetContentView(int layoutResID)
        {
            Window.SetContentView(layoutResID);
            OnContentChanged();
        }

        public virtual void SetContentView(View view)
        {
            Window.SetContentView(view);
            OnContentChanged();
        }

        public virtual void OnContentChanged()
        {
        }

        public View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        // --- threads ---

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Post(action);
        }

        // --- navigation ---

        public override void StartActivity(Intent intent) => ActivityHost.QueueStart(intent, this);

        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            ActivityHost.QueueFinish(this);
        }

        /// <summary>
        /// The nonRoot argument is ignored in this stub and the host always returns true; Android
        /// moves the task only from its root activity when nonRoot is false, and returns false
        /// otherwise.
        /// </summary>
        public virtual bool MoveTaskToBack(bool nonRoot) => ActivityHost.MoveTaskToBack();

        public virtual void OnBackPressed()
        {
            if (_fragmentManager != null && _fragmentManager.PopBackStackImmediate())
                return;
            Finish();
        }

        // --- lifecycle: the host calls Perform*, which call the overridable On* ---

        protected virtual void OnCreate(Bundle savedInstanceState) => DispatchFragmentsState(FragmentState.Created);

        protected virtual void OnPostCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart() => DispatchFragmentsState(FragmentState.Started);

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPostResume()
        {
        }

        protected virtual void OnPause() => DispatchFragmentsState(FragmentState.Started);

        protected virtual void OnStop() => DispatchFragmentsState(FragmentState.ActivityCreated);

        protected virtual void OnDestroy() => DispatchFragmentsDestroy();

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnAttachedToWindow()
        {
        }

        public virtual void OnDetachedFromWindow()
        {
        }

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public bool RequestWindowFeature(WindowFeatures featureId) => Window.RequestFeature(featureId);

        // The options menu as last built (null until the activity resumed).
        public IMenu OptionsMenu { get; private set; }

        // The options menu is made again (once the activity has one).
        public virtual void InvalidateOptionsMenu()
        {
            if (OptionsMenu != null)
                BuildOptionsMenu();
        }

        internal virtual void DispatchFragmentsState(FragmentState state)
        {
            FragmentsState = state;
            AppFragments?.DispatchState(state);
        }

        internal virtual void DispatchFragmentsDestroy() => AppFragments?.DispatchDestroy();

        internal virtual void DispatchFragmentsOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (_fragmentManager != null)
                _fragmentManager.DispatchCreateOptionsMenu(menu, inflater);
        }

        internal virtual bool DispatchFragmentsOptionsItemSelected(IMenuItem item) => _fragmentManager != null && _fragmentManager.DispatchOptionsItemSelected(item);

        internal void PerformCreate(Bundle savedInstanceState)
        {
            State = ActivityState.Created;
            OnCreate(savedInstanceState);
        }

        internal void PerformStart()
        {
            State = ActivityState.Started;
            DispatchFragmentsState(FragmentState.ActivityCreated);
            OnStart();
        }

        internal void PerformPostCreate(Bundle savedInstanceState) => OnPostCreate(savedInstanceState);

        internal void PerformRestart()
        {
            OnRestart();
            PerformStart();
        }

        internal void PerformResume()
        {
            State = ActivityState.Resumed;
            OnResume();
            DispatchFragmentsState(FragmentState.Resumed);
            OnPostResume();
            var attached = Window.IsAttached;
            Window.Attach();
            if (!attached)
                OnAttachedToWindow();
            if (OptionsMenu == null)
                BuildOptionsMenu();
            OnWindowFocusChanged(true);
        }

        internal void PerformPause()
        {
            State = ActivityState.Paused;
            OnPause();
            OnWindowFocusChanged(false);
        }

        internal void PerformStop()
        {
            State = ActivityState.Stopped;
            OnStop();
        }

        internal void PerformDestroy()
        {
            State = ActivityState.Destroyed;
            IsDestroyed = true;
            OnDestroy();
            if (Window.IsAttached)
            {
                Window.Detach();
                OnDetachedFromWindow();
            }
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        internal void BuildOptionsMenu()
        {
            var menu = new Menu();
            if (OnCreateOptionsMenu(menu))
            {
                DispatchFragmentsOptionsMenu(menu, MenuInflater);
                OnPrepareOptionsMenu(menu);
            }
            OptionsMenu = menu;
        }

        // The user picked an options item (or the toolbar's home button): the activity first, then its fragments.
        internal bool PerformOptionsItemSelected(IMenuItem item) => OnOptionsItemSelected(item) || DispatchFragmentsOptionsItemSelected(item);

        View IFragmentTagHost.CreateFragmentView(View parent, string className, IAttributeSet attrs) => CreateFragmentView(parent, className, attrs);

        internal virtual View CreateFragmentView(View parent, string className, IAttributeSet attrs)
        {
            var type = LayoutInflater.FindClass(className);
            if (type == null || !typeof(Fragment).IsAssignableFrom(type))
                throw new InflateException("Error inflating class fragment: " + className + " is not a loaded android.app.Fragment class");
            return FragmentManager.AddFromLayout(type, parent, attrs);
        }

        internal void AttachToHost(Intent intent)
        {
            Intent = intent;
            Attach(ActivityHost.Application);
        }

        public override string ToString() => GetType().Name;
    }

    public enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }
}
