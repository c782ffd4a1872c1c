// Stand-in for android.widget adapters and adapter views: BaseAdapter / ArrayAdapter give item views; ListView and
// Spinner make a view for each item of their adapter (refreshed on NotifyDataSetChanged) and raise ItemSelected when
// an item is selected; AutoCompleteTextView keeps its adapter.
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
    }
}

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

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

        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            foreach (var observer in _observers.ToArray())
                observer.OnChanged();
        }
    }

    // Items shown as text in a one-text-view item layout.
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        private readonly Context _context;
        private readonly int _resource;
        private readonly int _textViewResourceId;
        private readonly List<object> _items;
        private int _dropDownResource;

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects) : this(context, resource, 0, objects.Cast<object>().ToList())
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

        public override int Count => _items.Count;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent) => ItemView(_resource, position, convertView, parent);

        private View ItemView(int resource, int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(_context).Inflate(resource, parent, false);
            // If the inflated view is not a TextView, or the id finds none, the item text is
            // simply not set. Android's ArrayAdapter throws an IllegalStateException in that case.
            var text = _textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(_textViewResourceId);
            if (text != null)
                text.Text = _items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects.ToList())
        {
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        private IAdapter _adapter;
        private readonly Observer _observer;

        protected AdapterView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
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

        /// <summary>
        /// Nothing in this class raises ItemClick, so tapping a list row reports no click.
        /// Android's ListView raises it on taps.
        /// </summary>
        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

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
                // Both listeners run at once, inside SetSelection (and inside Populate for a
                // Spinner's first item). Android delivers the selection callback later, after
                // layout.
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
            // Every item gets its own new view, built with a null convertView. Android's ListView
            // builds only the rows on screen and passes recycled views back as convertView.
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
        }

        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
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

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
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
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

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
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    // Shows its selected item; the items are its children (the drop-down views), the selected one visible. A tap on an
    // item picks it, as a tap in the opened drop-down list does.
    public class Spinner : AbsSpinner
    {
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        internal override void Populate()
        {
            base.Populate();
            for (var i = 0; i < ChildCount; i++)
            {
                var position = i;
                GetChildAt(i).Click += (sender, e) => SetSelection(position);
            }
            if (SelectedItemPosition == InvalidPosition && Count > 0)
                SetSelection(0);
        }
    }

    // Shows the suggestions of a newly set adapter as its drop-down list (a dialog), unless the text already is one of
    // them; tapping a suggestion puts it into the field and raises ItemClick.
    public class AutoCompleteTextView : EditText
    {
        private IListAdapter _adapter;

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                ShowDropDown();
            }
        }

        private void ShowDropDown()
        {
            if (_adapter == null || _adapter.Count == 0 || !IsShown)
                return;
            var dialog = new global::Android.App.Dialog(Context);
            var list = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            for (var i = 0; i < _adapter.Count; i++)
            {
                var position = i;
                var item = _adapter.GetView(i, null, list);
                var text = ItemText(item);
                if (text == Text)
                    return;
                item.Clickable = true;
                item.Click += (sender, e) =>
                {
                    dialog.Dismiss();
                    Text = text;
                    // The parent passed here is null and the id is the position. Android passes
                    // the drop-down's list view as parent and the adapter's item id.
                    ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, item, position, position));
                };
                list.AddView(item);
            }
            dialog.SetContentView(list);
            dialog.Show();
        }

        private static string ItemText(View view)
        {
            if (view is TextView text)
                return text.Text;
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    var found = ItemText(group.GetChildAt(i));
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
    }
}
