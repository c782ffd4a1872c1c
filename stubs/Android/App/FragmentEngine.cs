// Stand-in for the fragment machinery shared by android.app.FragmentManager and the support library's
// FragmentManager: the added fragments, pending transactions (run on the UI thread after Commit), the back stack,
// and moving each fragment through its lifecycle as its host (activity or parent fragment) moves through its own.
// A fragment's view is placed in the container view with the id given to Add/Replace.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;

namespace Android.App
{
    internal enum FragmentState
    {
        Initializing = 0,
        Created = 1,
        ActivityCreated = 2,
        Started = 3,
        Resumed = 4,
    }

    // What the engine needs of a fragment class (android.app.Fragment or the support one).
    internal interface IManagedFragment
    {
        FragmentState State { get; set; }

        int ContainerId { get; set; }

        string FragmentTag { get; set; }

        bool FromLayout { get; set; }

        bool Hidden { get; set; }

        bool Removing { get; set; }

        bool Detached { get; set; }

        int BackStackNesting { get; set; }

        View FragmentView { get; }

        FragmentEngine Engine { get; set; }

        void PerformAttach();

        void PerformCreate();

        View PerformCreateView(ViewGroup container);

        void PerformActivityCreated();

        void PerformStart();

        void PerformResume();

        void PerformPause();

        void PerformStop();

        void PerformDestroyView();

        void PerformDestroy();

        void PerformDetach();

        void PerformHiddenChanged(bool hidden);
    }

    internal enum FragmentOpKind
    {
        Add,
        Replace,
        Remove,
        Show,
        Hide,
        Attach,
        Detach,
    }

    internal sealed class FragmentOp
    {
        public FragmentOpKind Kind;
        public IManagedFragment Fragment;
        public int ContainerId;
        public string Tag;
    }

    internal sealed class FragmentTransactionRecord
    {
        public readonly List<FragmentOp> Ops = new List<FragmentOp>();
        public bool AddToBackStack;
        public string Name;
        public bool Committed;
        public readonly List<FragmentOp> Executed = new List<FragmentOp>();
    }

    internal sealed class FragmentEngine
    {
        private readonly List<IManagedFragment> _added = new List<IManagedFragment>();
        private readonly List<IManagedFragment> _active = new List<IManagedFragment>();
        private readonly List<FragmentTransactionRecord> _pending = new List<FragmentTransactionRecord>();
        private readonly List<FragmentTransactionRecord> _backStack = new List<FragmentTransactionRecord>();
        private readonly Func<int, View> _findContainer;
        private bool _executeScheduled;
        private bool _executing;

        public FragmentEngine(Func<int, View> findContainer)
        {
            _findContainer = findContainer;
        }

        public FragmentState HostState { get; private set; }

        public bool IsDestroyed { get; private set; }

        public IReadOnlyList<IManagedFragment> Added => _added;

        public int BackStackCount => _backStack.Count;

        public IReadOnlyList<FragmentTransactionRecord> BackStack => _backStack;

        public event EventHandler BackStackChanged;

        // The fragments shown changed (a transaction ran or the back stack was popped).
        public event EventHandler Changed;

        // The fragment shown in that container (or made from the <fragment> element with that id), the last added first.
        public IManagedFragment FindById(int id)
        {
            return _added.LastOrDefault(f => f.ContainerId == id) ?? _active.LastOrDefault(f => f.ContainerId == id);
        }

        public IManagedFragment FindByTag(string tag)
        {
            if (tag == null)
                return null;
            return _added.LastOrDefault(f => f.FragmentTag == tag) ?? _active.LastOrDefault(f => f.FragmentTag == tag);
        }

        public void Commit(FragmentTransactionRecord record)
        {
            // Only a repeated commit is refused here; Android's commit also throws
            // IllegalStateException once the host's instance state has been saved.
            if (record.Committed)
                throw new Java.Lang.IllegalStateException("commit already called");
            record.Committed = true;
            _pending.Add(record);
            if (!_executeScheduled)
            {
                _executeScheduled = true;
                Looper.MainLooper.Post(() =>
                {
                    _executeScheduled = false;
                    ExecutePendingTransactions();
                });
            }
        }

        public void CommitNow(FragmentTransactionRecord record)
        {
            // No back stack request is checked here; Android's commitNow throws
            // IllegalStateException for a transaction added to the back stack.
            record.Committed = true;
            Execute(record);
        }

        public bool ExecutePendingTransactions()
        {
            // Reentry while a transaction runs just returns false here; Android throws
            // IllegalStateException for it.
            if (_executing)
                return false;
            var any = false;
            while (_pending.Count > 0)
            {
                var record = _pending[0];
                _pending.RemoveAt(0);
                Execute(record);
                any = true;
            }
            return any;
        }

        private void Execute(FragmentTransactionRecord record)
        {
            // A transaction that reaches a destroyed manager is dropped silently here; Android's
            // commit throws IllegalStateException once the activity is destroyed.
            if (IsDestroyed)
                return;
            _executing = true;
            try
            {
                foreach (var op in record.Ops)
                {
                    switch (op.Kind)
                    {
                        case FragmentOpKind.Add:
                            DoAdd(op.Fragment, op.ContainerId, op.Tag, record);
                            break;
                        case FragmentOpKind.Replace:
                            foreach (var old in _added.Where(f => f.ContainerId == op.ContainerId && f != op.Fragment).ToList())
                                DoRemove(old, record);
                            DoAdd(op.Fragment, op.ContainerId, op.Tag, record);
                            break;
                        case FragmentOpKind.Remove:
                            DoRemove(op.Fragment, record);
                            break;
                        case FragmentOpKind.Hide:
                        case FragmentOpKind.Show:
                            SetHidden(op.Fragment, op.Kind == FragmentOpKind.Hide);
                            record.Executed.Add(op);
                            break;
                        case FragmentOpKind.Detach:
                            op.Fragment.Detached = true;
                            if (_added.Remove(op.Fragment))
                                MoveToState(op.Fragment, FragmentState.Created);
                            record.Executed.Add(op);
                            break;
                        case FragmentOpKind.Attach:
                            op.Fragment.Detached = false;
                            if (!_added.Contains(op.Fragment))
                                _added.Add(op.Fragment);
                            MoveToState(op.Fragment, HostState);
                            record.Executed.Add(op);
                            break;
                    }
                }
                if (record.AddToBackStack)
                {
                    foreach (var op in record.Executed)
                        op.Fragment.BackStackNesting++;
                    _backStack.Add(record);
                    BackStackChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            finally
            {
                _executing = false;
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private void DoAdd(IManagedFragment fragment, int containerId, string tag, FragmentTransactionRecord record)
        {
            fragment.ContainerId = containerId;
            if (tag != null)
                fragment.FragmentTag = tag;
            fragment.Removing = false;
            fragment.Engine = this;
            if (!_active.Contains(fragment))
                _active.Add(fragment);
            if (!_added.Contains(fragment))
                _added.Add(fragment);
            record?.Executed.Add(new FragmentOp { Kind = FragmentOpKind.Add, Fragment = fragment, ContainerId = containerId, Tag = tag });
            MoveToState(fragment, HostState);
        }

        private void DoRemove(IManagedFragment fragment, FragmentTransactionRecord record)
        {
            if (!_added.Remove(fragment))
                return;
            fragment.Removing = true;
            record?.Executed.Add(new FragmentOp { Kind = FragmentOpKind.Remove, Fragment = fragment, ContainerId = fragment.ContainerId, Tag = fragment.FragmentTag });
            var kept = record != null && record.AddToBackStack || fragment.BackStackNesting > 0;
            MoveToState(fragment, kept ? FragmentState.Created : FragmentState.Initializing);
            if (!kept)
                _active.Remove(fragment);
        }

        private void SetHidden(IManagedFragment fragment, bool hidden)
        {
            if (fragment.Hidden == hidden)
                return;
            fragment.Hidden = hidden;
            if (fragment.FragmentView != null)
                fragment.FragmentView.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            fragment.PerformHiddenChanged(hidden);
        }

        // Undoes the last back stack entry (the top one, or down to the named one).
        public bool PopBackStackImmediate(string name = null, bool inclusive = false)
        {
            ExecutePendingTransactions();
            if (_backStack.Count == 0)
                return false;
            var stopAt = _backStack.Count - 1;
            if (name != null)
            {
                var index = _backStack.FindLastIndex(r => r.Name == name);
                if (index < 0)
                    return false;
                stopAt = inclusive ? index : index + 1;
                if (stopAt >= _backStack.Count)
                    return false;
            }
            for (var i = _backStack.Count - 1; i >= stopAt; i--)
            {
                var record = _backStack[i];
                _backStack.RemoveAt(i);
                foreach (var op in record.Executed)
                    op.Fragment.BackStackNesting--;
                for (var j = record.Executed.Count - 1; j >= 0; j--)
                {
                    var op = record.Executed[j];
                    switch (op.Kind)
                    {
                        case FragmentOpKind.Add:
                            DoRemove(op.Fragment, null);
                            break;
                        case FragmentOpKind.Remove:
                            DoAdd(op.Fragment, op.ContainerId, op.Tag, null);
                            break;
                        case FragmentOpKind.Hide:
                            SetHidden(op.Fragment, false);
                            break;
                        case FragmentOpKind.Show:
                            SetHidden(op.Fragment, true);
                            break;
                        case FragmentOpKind.Detach:
                            op.Fragment.Detached = false;
                            if (!_added.Contains(op.Fragment))
                                _added.Add(op.Fragment);
                            MoveToState(op.Fragment, HostState);
                            break;
                        case FragmentOpKind.Attach:
                            op.Fragment.Detached = true;
                            if (_added.Remove(op.Fragment))
                                MoveToState(op.Fragment, FragmentState.Created);
                            break;
                    }
                }
            }
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            Changed?.Invoke(this, EventArgs.Empty);
            return true;
        }

        public void PopBackStack(string name = null, bool inclusive = false)
        {
            Looper.MainLooper.Post(() => PopBackStackImmediate(name, inclusive));
        }

        // A fragment from a <fragment> layout element: made at once, its view given back to the inflater.
        public View AddFromLayout(IManagedFragment fragment, int id, string tag, ViewGroup parent)
        {
            fragment.FromLayout = true;
            fragment.ContainerId = id;
            fragment.FragmentTag = tag;
            fragment.Engine = this;
            _active.Add(fragment);
            _added.Add(fragment);
            MoveToState(fragment, FragmentState.Created);
            var view = fragment.PerformCreateView(parent);
            if (view != null && id != 0)
                view.Id = id;
            if (HostState >= FragmentState.ActivityCreated)
                Looper.MainLooper.Post(() => MoveToState(fragment, HostState));
            return view;
        }

        // The host moved to a new state: every added fragment follows it.
        public void DispatchState(FragmentState state)
        {
            HostState = state;
            if (state >= FragmentState.ActivityCreated)
                ExecutePendingTransactions();
            foreach (var fragment in _added.ToList())
                MoveToState(fragment, state);
        }

        public void DispatchDestroy()
        {
            HostState = FragmentState.Initializing;
            foreach (var fragment in _active.ToList())
                MoveToState(fragment, FragmentState.Initializing);
            _added.Clear();
            _active.Clear();
            _pending.Clear();
            IsDestroyed = true;
        }

        public void MoveToState(IManagedFragment fragment, FragmentState target)
        {
            if (fragment.Detached && target > FragmentState.Created)
                target = FragmentState.Created;
            while (fragment.State < target)
            {
                switch (fragment.State)
                {
                    case FragmentState.Initializing:
                        fragment.PerformAttach();
                        fragment.PerformCreate();
                        fragment.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        if (fragment.FragmentView == null)
                        {
                            ViewGroup container = null;
                            if (fragment.ContainerId != 0 && !fragment.FromLayout)
                            {
                                container = _findContainer(fragment.ContainerId) as ViewGroup;
                                if (container == null)
                                    throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + fragment.ContainerId.ToString("x")
                                        + " (" + (Android.Content.Res.ResourceTable.NameOf(fragment.ContainerId) ?? "unknown") + ") for fragment " + fragment.GetType().Name);
                            }
                            var view = fragment.PerformCreateView(container);
                            if (view != null && container != null)
                            {
                                if (fragment.Hidden)
                                    view.Visibility = ViewStates.Gone;
                                container.AddView(view);
                            }
                        }
                        fragment.PerformActivityCreated();
                        fragment.State = FragmentState.ActivityCreated;
                        break;
                    case FragmentState.ActivityCreated:
                        fragment.PerformStart();
                        fragment.State = FragmentState.Started;
                        break;
                    case FragmentState.Started:
                        fragment.PerformResume();
                        fragment.State = FragmentState.Resumed;
                        break;
                }
            }
            while (fragment.State > target)
            {
                switch (fragment.State)
                {
                    case FragmentState.Resumed:
                        fragment.PerformPause();
                        fragment.State = FragmentState.Started;
                        break;
                    case FragmentState.Started:
                        fragment.PerformStop();
                        fragment.State = FragmentState.ActivityCreated;
                        break;
                    case FragmentState.ActivityCreated:
                        var view = fragment.FragmentView;
                        fragment.PerformDestroyView();
                        if (view?.Parent is ViewGroup parent && !fragment.FromLayout)
                            parent.RemoveView(view);
                        fragment.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        fragment.PerformDestroy();
                        fragment.PerformDetach();
                        fragment.State = FragmentState.Initializing;
                        break;
                }
            }
        }
    }
}
