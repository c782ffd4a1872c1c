// Stand-in for android.app.Fragment: a piece of an activity's screen with its own lifecycle, driven by its
// FragmentManager (see FragmentEngine): OnAttach, OnCreate, OnCreateView (its view goes in the container),
// OnViewCreated, OnActivityCreated, OnStart, OnResume, and back down on removal.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Fragment : Java.Lang.Object, IManagedFragment
    {
        private FragmentManager _childManager;
        private View _view;
        private bool _hasOptionsMenu;

        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Activity Activity { get; private set; }

        public Context Context => Activity;

        public Resources Resources
        {
            get
            {
                if (Activity == null)
                    throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
                return Activity.Resources;
            }
        }

        public FragmentManager FragmentManager { get; private set; }

        public FragmentManager ChildFragmentManager => _childManager ?? (_childManager = new FragmentManager(Activity, this));

        public Fragment ParentFragment { get; private set; }

        public View View => _view;

        public Bundle Arguments { get; set; }

        public int Id => ((IManagedFragment)this).ContainerId;

        public string Tag => ((IManagedFragment)this).FragmentTag;

        public bool IsAdded => Activity != null && !((IManagedFragment)this).Removing;

        public bool IsDetached => ((IManagedFragment)this).Detached;

        public bool IsRemoving => ((IManagedFragment)this).Removing;

        public bool IsInLayout => ((IManagedFragment)this).FromLayout;

        public bool IsHidden => ((IManagedFragment)this).Hidden;

        public bool IsResumed => ((IManagedFragment)this).State == FragmentState.Resumed;

        public bool IsVisible => IsAdded && !IsHidden && _view != null && _view.IsAttachedToWindow && _view.Visibility == ViewStates.Visible;

        public bool HasOptionsMenu
        {
            get => _hasOptionsMenu;
            set => SetHasOptionsMenu(value);
        }

        public bool RetainInstance { get; set; }

        public bool UserVisibleHint { get; set; } = true;

        public void SetHasOptionsMenu(bool hasMenu) => _hasOptionsMenu = hasMenu;

        public virtual void SetMenuVisibility(bool menuVisible)
        {
        }

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnAttach(Activity activity)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public override string ToString() => GetType().Name;

        // --- lifecycle as the fragment manager drives it ---

        FragmentState IManagedFragment.State { get; set; }

        int IManagedFragment.ContainerId { get; set; }

        string IManagedFragment.FragmentTag { get; set; }

        bool IManagedFragment.FromLayout { get; set; }

        bool IManagedFragment.Hidden { get; set; }

        bool IManagedFragment.Removing { get; set; }

        bool IManagedFragment.Detached { get; set; }

        int IManagedFragment.BackStackNesting { get; set; }

        View IManagedFragment.FragmentView => _view;

        FragmentEngine IManagedFragment.Engine { get; set; }

        FragmentEngine IManagedFragment.ChildEngine => _childManager?.Engine;

        internal void AttachTo(FragmentManager manager)
        {
            FragmentManager = manager;
            Activity = manager.Activity;
            ParentFragment = manager.ParentFragment;
        }

        void IManagedFragment.PerformAttach()
        {
            Activity = FragmentManager.Activity;
            OnAttach((Context)Activity);
            OnAttach(Activity);
        }

        void IManagedFragment.PerformCreate()
        {
            OnCreate(null);
            _childManager?.Engine.DispatchState(FragmentState.Created);
        }

        View IManagedFragment.PerformCreateView(ViewGroup container)
        {
            _view = OnCreateView(Activity.LayoutInflater, container, null);
            if (_view != null)
                OnViewCreated(_view, null);
            return _view;
        }

        void IManagedFragment.PerformActivityCreated()
        {
            OnActivityCreated(null);
            _childManager?.Engine.DispatchState(FragmentState.ActivityCreated);
        }

        void IManagedFragment.PerformStart()
        {
            OnStart();
            _childManager?.Engine.DispatchState(FragmentState.Started);
        }

        void IManagedFragment.PerformResume()
        {
            OnResume();
            _childManager?.Engine.DispatchState(FragmentState.Resumed);
        }

        void IManagedFragment.PerformPause()
        {
            _childManager?.Engine.DispatchState(FragmentState.Started);
            OnPause();
        }

        void IManagedFragment.PerformStop()
        {
            _childManager?.Engine.DispatchState(FragmentState.ActivityCreated);
            OnStop();
        }

        void IManagedFragment.PerformDestroyView()
        {
            _childManager?.Engine.DispatchState(FragmentState.Created);
            OnDestroyView();
            _view = null;
        }

        void IManagedFragment.PerformDestroy()
        {
            _childManager?.Engine.DispatchDestroy();
            _childManager = null;
            OnDestroy();
        }

        void IManagedFragment.PerformDetach()
        {
            OnDetach();
            Activity = null;
        }

        void IManagedFragment.PerformHiddenChanged(bool hidden) => OnHiddenChanged(hidden);
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly Activity _activity;

        internal FragmentManager(Activity activity, Fragment parent)
        {
            _activity = activity;
            ParentFragment = parent;
            Engine = new FragmentEngine(id => parent != null ? parent.View?.FindViewById(id) : activity.FindViewById(id));
        }

        internal Activity Activity => _activity ?? ParentFragment?.Activity;

        internal Fragment ParentFragment { get; }

        internal FragmentEngine Engine { get; }

        public int BackStackEntryCount => Engine.BackStackCount;

        // The fragments added now, in the order they were added.
        public IList<Fragment> Fragments => Engine.Added.Cast<Fragment>().ToList();

        public IBackStackEntry GetBackStackEntryAt(int index) => new BackStackEntry(index, Engine.BackStack[index].Name);

        private readonly Dictionary<IOnBackStackChangedListener, EventHandler> _backStackListeners = new Dictionary<IOnBackStackChangedListener, EventHandler>();

        public void AddOnBackStackChangedListener(IOnBackStackChangedListener listener)
        {
            EventHandler handler = (sender, e) => listener.OnBackStackChanged();
            _backStackListeners[listener] = handler;
            Engine.BackStackChanged += handler;
        }

        public void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener)
        {
            if (_backStackListeners.TryGetValue(listener, out var handler))
            {
                _backStackListeners.Remove(listener);
                Engine.BackStackChanged -= handler;
            }
        }

        public interface IBackStackEntry : IJavaObject
        {
            int Id { get; }

            string Name { get; }
        }

        public interface IOnBackStackChangedListener : IJavaObject
        {
            void OnBackStackChanged();
        }

        private sealed class BackStackEntry : Java.Lang.Object, IBackStackEntry
        {
            public BackStackEntry(int id, string name)
            {
                Id = id;
                Name = name;
            }

            public int Id { get; }

            public string Name { get; }
        }

        public event EventHandler BackStackChanged
        {
            add => Engine.BackStackChanged += value;
            remove => Engine.BackStackChanged -= value;
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id) => (Fragment)Engine.FindById(id);

        public T FindFragmentById<T>(int id) where T : Fragment => (T)FindFragmentById(id);

        public Fragment FindFragmentByTag(string tag) => (Fragment)Engine.FindByTag(tag);

        public T FindFragmentByTag<T>(string tag) where T : Fragment => (T)FindFragmentByTag(tag);

        public bool ExecutePendingTransactions() => Engine.ExecutePendingTransactions();

        public void PopBackStack() => Engine.PopBackStack();

        public void PopBackStack(string name, PopBackStackFlags flags) => Engine.PopBackStack(name, flags == PopBackStackFlags.Inclusive);

        public bool PopBackStackImmediate() => Engine.PopBackStackImmediate();

        public bool PopBackStackImmediate(string name, PopBackStackFlags flags) => Engine.PopBackStackImmediate(name, flags == PopBackStackFlags.Inclusive);

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (Fragment fragment in Engine.Added)
            {
                if (fragment.HasOptionsMenu && !fragment.IsHidden)
                    fragment.OnCreateOptionsMenu(menu, inflater);
            }
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            foreach (Fragment fragment in Engine.Added)
            {
                if (fragment.HasOptionsMenu && !fragment.IsHidden && fragment.OnOptionsItemSelected(item))
                    return true;
            }
            return false;
        }
    }

    public enum PopBackStackFlags
    {
        None = 0,
        Inclusive = 1,
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly FragmentTransactionRecord _record = new FragmentTransactionRecord();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Add(Fragment fragment, string tag) => Op(FragmentOpKind.Add, fragment, 0, tag);

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Op(FragmentOpKind.Add, fragment, containerViewId, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(FragmentOpKind.Add, fragment, containerViewId, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Op(FragmentOpKind.Replace, fragment, containerViewId, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Op(FragmentOpKind.Replace, fragment, containerViewId, tag);

        public FragmentTransaction Remove(Fragment fragment) => Op(FragmentOpKind.Remove, fragment, 0, null);

        public FragmentTransaction Show(Fragment fragment) => Op(FragmentOpKind.Show, fragment, 0, null);

        public FragmentTransaction Hide(Fragment fragment) => Op(FragmentOpKind.Hide, fragment, 0, null);

        public FragmentTransaction Attach(Fragment fragment) => Op(FragmentOpKind.Attach, fragment, 0, null);

        public FragmentTransaction Detach(Fragment fragment) => Op(FragmentOpKind.Detach, fragment, 0, null);

        public FragmentTransaction AddToBackStack(string name)
        {
            _record.AddToBackStack = true;
            _record.Name = name;
            return this;
        }

        public FragmentTransaction SetTransition(int transit) => this;

        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        public int Commit()
        {
            _manager.Engine.Commit(_record);
            return _manager.Engine.BackStackCount;
        }

        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow() => _manager.Engine.CommitNow(_record);

        private FragmentTransaction Op(FragmentOpKind kind, Fragment fragment, int containerId, string tag)
        {
            if (kind == FragmentOpKind.Add || kind == FragmentOpKind.Replace)
                fragment.AttachTo(_manager);
            _record.Ops.Add(new FragmentOp { Kind = kind, Fragment = fragment, ContainerId = containerId, Tag = tag });
            return this;
        }
    }

    // A fragment shown as a dialog: Show adds it to a manager; its view (if any) is the dialog's content.
    public class DialogFragment : Fragment
    {
        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual void Dismiss()
        {
            Dialog?.Dismiss();
            if (FragmentManager != null && IsAdded)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            Dialog = OnCreateDialog(savedInstanceState);
            Dialog.SetCancelable(Cancelable);
            if (View != null)
                Dialog.SetContentView(View);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Show();
        }

        public override void OnStop()
        {
            base.OnStop();
            Dialog?.Hide();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            Dialog?.Dismiss();
            Dialog = null;
        }
    }
}
