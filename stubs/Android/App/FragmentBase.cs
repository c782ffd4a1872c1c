// Stand-in for what android.app.Fragment and the support library's Fragment (with their FragmentManager and
// FragmentTransaction) have in common. Not an Android type: the one body both fragment families are made from, each a
// distinct type over its own activity type. A fragment is a piece of an activity's screen with its own lifecycle,
// driven by its FragmentManager (see FragmentEngine): OnAttach, OnCreate, OnCreateView (its view goes in the
// container), OnViewCreated, OnActivityCreated, OnStart, OnResume, and back down on removal.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.App
{
    public abstract class FragmentBase<TFragment, TManager, TActivity> : Java.Lang.Object, IManagedFragment
        where TFragment : FragmentBase<TFragment, TManager, TActivity>
        where TManager : FragmentManagerBase<TFragment, TManager, TActivity>
        where TActivity : Activity
    {
        private TManager _childManager;
        private View _view;
        private bool _hasOptionsMenu;

        private protected FragmentBase()
        {
        }

        public TActivity Activity { get; private set; }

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

        public TManager FragmentManager { get; private set; }

        // Made on first use, in the state the fragment has reached, as its children follow it from then on.
        public TManager ChildFragmentManager
        {
            get
            {
                if (_childManager == null)
                {
                    _childManager = NewChildManager();
                    _childManager.Engine.DispatchState(((IManagedFragment)this).State);
                }
                return _childManager;
            }
        }

        public TFragment ParentFragment { get; private set; }

        public View View => _view;

        public Bundle Arguments { get; set; }

        public int Id => ((IManagedFragment)this).ContainerId;

        public string Tag => ((IManagedFragment)this).FragmentTag;

        public bool IsHidden => ((IManagedFragment)this).Hidden;

        public bool HasOptionsMenu
        {
            get => _hasOptionsMenu;
            set => SetHasOptionsMenu(value);
        }

        /// <summary>
        /// Only stores the flag in this stub, whereas Android also has the host remake the options
        /// menu when the value changes while the fragment is added and not hidden.
        /// </summary>
        public void SetHasOptionsMenu(bool hasMenu) => _hasOptionsMenu = hasMenu;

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

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        /// <summary>
        /// Gives only the class name in this stub, whereas Android's string also carries an
        /// identity hash, the id and the tag.
        /// </summary>
        public override string ToString() => GetType().Name;

        // The manager of this fragment's children (made on first use).
        private protected abstract TManager NewChildManager();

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

        internal void AttachTo(TManager manager)
        {
            FragmentManager = manager;
            Activity = manager.Activity;
            ParentFragment = manager.ParentFragment;
        }

        void IManagedFragment.PerformAttach()
        {
            Activity = FragmentManager.Activity;
            // Both overloads are called here one after the other, whereas in Android the base
            // onAttach(Context) is what calls onAttach(Activity), so an override of
            // OnAttach(Context) that skips base still gets OnAttach(Activity) here but would not
            // in Android.
            OnAttach((Context)Activity);
            OnAttach(Activity);
        }

        void IManagedFragment.PerformCreate()
        {
            // The saved state passed to OnCreate, and to OnCreateView, OnViewCreated and
            // OnActivityCreated below, is always null in this stub, as nothing is saved or
            // restored, whereas Android passes a bundle when the fragment is recreated.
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

    public abstract class FragmentManagerBase<TFragment, TManager, TActivity> : Java.Lang.Object
        where TFragment : FragmentBase<TFragment, TManager, TActivity>
        where TManager : FragmentManagerBase<TFragment, TManager, TActivity>
        where TActivity : Activity
    {
        private readonly TActivity _activity;

        private protected FragmentManagerBase(TActivity activity, TFragment parent)
        {
            _activity = activity;
            ParentFragment = parent;
            Engine = new FragmentEngine(id => parent != null ? parent.View?.FindViewById(id) : activity.FindViewById(id));
            // Other fragments may bring other options: the activity's menu is made again.
            Engine.Changed += (sender, e) => Activity?.InvalidateOptionsMenu();
        }

        internal TActivity Activity => _activity ?? ParentFragment?.Activity;

        internal TFragment ParentFragment { get; }

        internal FragmentEngine Engine { get; }

        public int BackStackEntryCount => Engine.BackStackCount;

        // The fragments added now, in the order they were added.
        public IList<TFragment> Fragments => Engine.Added.Cast<TFragment>().ToList();

        public IBackStackEntry GetBackStackEntryAt(int index) => new BackStackEntry(index, Engine.BackStack[index].Name);

        public interface IBackStackEntry : IJavaObject
        {
            string Name { get; }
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

        public TFragment FindFragmentById(int id) => (TFragment)Engine.FindById(id);

        public T FindFragmentById<T>(int id) where T : TFragment => (T)FindFragmentById(id);

        public TFragment FindFragmentByTag(string tag) => (TFragment)Engine.FindByTag(tag);

        public bool ExecutePendingTransactions() => Engine.ExecutePendingTransactions();

        public void PopBackStack() => Engine.PopBackStack();

        public bool PopBackStackImmediate() => Engine.PopBackStackImmediate();

        // A fragment of that class from a <fragment> layout element: made and added at once, its view given back to the
        // inflater.
        internal View AddFromLayout(Type type, View parent, IAttributeSet attrs)
        {
            var fragment = (TFragment)Activator.CreateInstance(type);
            fragment.AttachTo((TManager)this);
            var id = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "id");
            return Engine.AddFromLayout(fragment, id == null ? 0 : ResourceTable.ResolveReference(id),
                attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "tag"), parent as ViewGroup);
        }

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (TFragment fragment in Engine.Added)
            {
                if (fragment.HasOptionsMenu && !fragment.IsHidden)
                    fragment.OnCreateOptionsMenu(menu, inflater);
            }
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            // An item may show another fragment: the fragments are taken as they were when it was selected.
            foreach (TFragment fragment in Engine.Added.ToList())
            {
                if (fragment.HasOptionsMenu && !fragment.IsHidden && fragment.OnOptionsItemSelected(item))
                    return true;
            }
            return false;
        }
    }

    public abstract class FragmentTransactionBase<TTransaction, TFragment, TManager, TActivity> : Java.Lang.Object
        where TTransaction : FragmentTransactionBase<TTransaction, TFragment, TManager, TActivity>
        where TFragment : FragmentBase<TFragment, TManager, TActivity>
        where TManager : FragmentManagerBase<TFragment, TManager, TActivity>
        where TActivity : Activity
    {
        private readonly TManager _manager;
        private readonly FragmentTransactionRecord _record = new FragmentTransactionRecord();

        private protected FragmentTransactionBase(TManager manager)
        {
            _manager = manager;
        }

        public TTransaction Add(TFragment fragment, string tag) => Op(FragmentOpKind.Add, fragment, 0, tag);

        public TTransaction Add(int containerViewId, TFragment fragment) => Op(FragmentOpKind.Add, fragment, containerViewId, null);

        public TTransaction Add(int containerViewId, TFragment fragment, string tag) => Op(FragmentOpKind.Add, fragment, containerViewId, tag);

        public TTransaction Replace(int containerViewId, TFragment fragment, string tag) => Op(FragmentOpKind.Replace, fragment, containerViewId, tag);

        public TTransaction Remove(TFragment fragment) => Op(FragmentOpKind.Remove, fragment, 0, null);

        public TTransaction Attach(TFragment fragment) => Op(FragmentOpKind.Attach, fragment, 0, null);

        public TTransaction Detach(TFragment fragment) => Op(FragmentOpKind.Detach, fragment, 0, null);

        public TTransaction AddToBackStack(string name)
        {
            _record.AddToBackStack = true;
            _record.Name = name;
            return (TTransaction)this;
        }

        public int Commit()
        {
            // Returns BackStackCount as it stands after Engine.Commit, whether or not
            // AddToBackStack was called, whereas Android returns the back stack entry's
            // identifier, or a negative number when the transaction was not added to the back
            // stack.
            _manager.Engine.Commit(_record);
            return _manager.Engine.BackStackCount;
        }

        // No state is saved here, so none can be lost.
        public int CommitAllowingStateLoss() => Commit();

        public void CommitNow() => _manager.Engine.CommitNow(_record);

        private TTransaction Op(FragmentOpKind kind, TFragment fragment, int containerId, string tag)
        {
            if (kind == FragmentOpKind.Add || kind == FragmentOpKind.Replace)
                fragment.AttachTo(_manager);
            _record.Ops.Add(new FragmentOp { Kind = kind, Fragment = fragment, ContainerId = containerId, Tag = tag });
            return (TTransaction)this;
        }
    }
}
