// Stand-in for android.widget adapters and adapter views: BaseAdapter / ArrayAdapter give item views; ListView,
// Spinner and AutoCompleteTextView make a view for each item of their adapter (refreshed on NotifyDataSetChanged)
// and raise ItemClick / ItemSelected when an item is picked.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }

        public virtual void OnInvalidated()
        {
        }
    }
}

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);

        void RegisterDataSetObserver(DataSetObserver observer);

        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable : IJavaObject
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);

        public virtual bool HasStableIds => false;

        public virtual bool IsEmpty => Count == 0;

        public void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            foreach (var observer in _observers.ToArray())
                observer.OnChanged();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            foreach (var observer in _observers.ToArray())
                observer.OnInvalidated();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object ?? (this[position] == null ? null : new Java.Lang.String(this[position].ToString()));
    }

    // Items shown as text in a one-text-view item layout.
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        private readonly Context _context;
        private readonly int _resource;
        private readonly int _textViewResourceId;
        private readonly List<object> _items;
        private int _dropDownResource;

        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, new List<object>())
        {
        }

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) : this(context, resource, 0, objects.Cast<object>().ToList())
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, System.Collections.IList objects) : this(context, resource, textViewResourceId, objects.Cast<object>().ToList())
        {
        }

        private ArrayAdapter(Context context, int resource, int textViewResourceId, List<object> items)
        {
            _context = context;
            _resource = resource;
            _textViewResourceId = textViewResourceId;
            _items = items;
            _dropDownResource = resource;
        }

        public Context Context => _context;

        public override int Count => _items.Count;

        public override Java.Lang.Object GetItem(int position) => _items[position] as Java.Lang.Object ?? new Java.Lang.String(_items[position]?.ToString());

        public override long GetItemId(int position) => position;

        public void Add(Java.Lang.Object item)
        {
            _items.Add(item);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        public void SetDropDownViewResource(int resource) => _dropDownResource = resource;

        public override View GetView(int position, View convertView, ViewGroup parent) => ItemView(_resource, position, convertView, parent);

        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => ItemView(_dropDownResource, position, convertView, parent);

        private View ItemView(int resource, int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(_context).Inflate(resource, parent, false);
            var text = _textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(_textViewResourceId);
            if (text != null)
                text.Text = _items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource)
        {
        }

        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects.ToList())
        {
        }

        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects.ToList())
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects.ToList())
        {
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        private IAdapter _adapter;
        private readonly Observer _observer;

        protected AdapterView(Context context) : base(context)
        {
            _observer = new Observer(this);
        }

        protected AdapterView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _observer = new Observer(this);
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _observer = new Observer(this);
        }

        internal IAdapter RawAdapter
        {
            get => _adapter;
            set
            {
                _adapter?.UnregisterDataSetObserver(_observer);
                _adapter = value;
                _adapter?.RegisterDataSetObserver(_observer);
                Populate();
            }
        }

        public int Count => _adapter?.Count ?? 0;

        public int SelectedItemPosition { get; private set; } = InvalidPosition;

        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? _adapter.GetItem(SelectedItemPosition) : null;

        public long SelectedItemId => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? _adapter.GetItemId(SelectedItemPosition) : long.MinValue;

        public Java.Lang.Object GetItemAtPosition(int position) => _adapter?.GetItem(position);

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public IOnItemClickListener OnItemClickListener { get; set; }

        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

        // A tap on an item.
        public bool PerformItemClick(View view, int position, long id)
        {
            var handled = false;
            if (OnItemClickListener != null)
            {
                OnItemClickListener.OnItemClick(this, view, position, id);
                handled = true;
            }
            var handler = ItemClick;
            if (handler != null)
            {
                handler(this, new ItemClickEventArgs(this, view, position, id));
                handled = true;
            }
            return handled;
        }

        public virtual void SetSelection(int position)
        {
            if (position < 0 || position >= Count)
                return;
            var changed = position != SelectedItemPosition;
            SelectedItemPosition = position;
            if (changed)
            {
                var view = GetChildAt(position);
                var id = _adapter.GetItemId(position);
                OnItemSelectedListener?.OnItemSelected(this, view, position, id);
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, id));
            }
        }

        // Rebuilds the item views from the adapter.
        internal virtual void Populate()
        {
            RemoveAllViews();
            if (_adapter == null)
                return;
            for (var i = 0; i < _adapter.Count; i++)
                AddView(_adapter.GetView(i, null, this));
            if (SelectedItemPosition >= _adapter.Count)
                SelectedItemPosition = _adapter.Count > 0 ? 0 : InvalidPosition;
        }

        private sealed class Observer : DataSetObserver
        {
            private readonly AdapterView _view;

            public Observer(AdapterView view)
            {
                _view = view;
            }

            public override void OnChanged() => _view.Populate();

            public override void OnInvalidated() => _view.Populate();
        }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);

            void OnNothingSelected(AdapterView parent);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent)
            {
                Parent = parent;
            }

            public AdapterView Parent { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual T Adapter
        {
            get => (T)RawAdapter;
            set => RawAdapter = value;
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ChoiceMode ChoiceMode { get; set; }

        public void SmoothScrollToPosition(int position)
        {
        }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Android.Graphics.Drawables.Drawable Divider { get; set; }

        public int DividerHeight { get; set; }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => StackMeasure(this, widthMeasureSpec, heightMeasureSpec);

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => StackLayout(this);

        internal static void StackMeasure(ViewGroup group, int widthMeasureSpec, int heightMeasureSpec)
        {
            var height = 0;
            for (var i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                child.Measure(GetChildMeasureSpec(widthMeasureSpec, 0, ViewGroup.LayoutParams.MatchParent), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
                height += child.MeasuredHeight;
            }
            group.SetMeasured(ResolveSize(MeasureSpec.GetSize(widthMeasureSpec), widthMeasureSpec), ResolveSize(height, heightMeasureSpec));
        }

        internal static void StackLayout(ViewGroup group)
        {
            var top = 0;
            for (var i = 0; i < group.ChildCount; i++)
            {
                var child = group.GetChildAt(i);
                child.Layout(0, top, child.MeasuredWidth, top + child.MeasuredHeight);
                top += child.MeasuredHeight;
            }
        }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    // Shows its selected item; the items are its children (the drop-down views), the selected one visible.
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Prompt { get; set; }

        internal override void Populate()
        {
            base.Populate();
            if (SelectedItemPosition == InvalidPosition && Count > 0)
                SetSelection(0);
        }
    }

    public class AutoCompleteTextView : EditText
    {
        private IListAdapter _adapter;

        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AutoCompleteTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IListAdapter Adapter
        {
            get => _adapter;
            set => _adapter = value;
        }

        public int Threshold { get; set; } = 2;

        public bool IsPopupShowing { get; private set; }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public void ShowDropDown() => IsPopupShowing = true;

        public void DismissDropDown() => IsPopupShowing = false;

        // Picks a suggestion: its text goes in the field and ItemClick is raised.
        public void PerformCompletion(int position)
        {
            var item = _adapter?.GetItem(position);
            Text = item?.ToString();
            IsPopupShowing = false;
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, _adapter?.GetItemId(position) ?? position));
        }
    }
}
