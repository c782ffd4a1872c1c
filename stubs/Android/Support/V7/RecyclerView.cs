// Stand-in for the support library's RecyclerView: a list whose adapter makes a view holder per item. Without
// scrolling on a screen, every item is made and bound (no recycling); any Notify* rebuilds the items.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    using View = global::Android.Views.View;

    public class RecyclerView : ViewGroup
    {
        private Adapter _adapter;
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();

        public RecyclerView(Context context) : this(context, null)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        private LayoutManager _layoutManager;

        public void SetLayoutManager(LayoutManager layout) => _layoutManager = layout;

        public bool HasFixedSize { get; private set; }

        public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;

        private ItemAnimator _itemAnimator;

        public ItemAnimator GetItemAnimator() => _itemAnimator;

        public void SetItemAnimator(ItemAnimator animator) => _itemAnimator = animator;

        public Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.Detach(this);
            _adapter = adapter;
            _adapter?.Attach(this);
            Rebuild();
        }

        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        public void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);

        public void ScrollToPosition(int position)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        public event EventHandler<ScrollChangeEventArgs> ScrollChange;

        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < _holders.Count ? _holders[position] : null;

        public ViewHolder GetChildViewHolder(View child) => _holders.Find(h => h.ItemView == child);

        public int GetChildAdapterPosition(View child) => _holders.FindIndex(h => h.ItemView == child);

        // Makes and binds a holder for every item.
        internal void Rebuild()
        {
            foreach (var holder in _holders)
                _adapter?.OnViewRecycled(holder);
            _holders.Clear();
            RemoveAllViews();
            if (_adapter == null)
                return;
            var count = _adapter.ItemCount;
            for (var position = 0; position < count; position++)
            {
                var viewType = _adapter.GetItemViewType(position);
                var holder = _adapter.OnCreateViewHolder(this, viewType);
                holder.ItemViewType = viewType;
                holder.AdapterPosition = position;
                _adapter.OnBindViewHolder(holder, position);
                _holders.Add(holder);
                if (holder.ItemView.Parent is ViewGroup parent)
                    parent.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => Android.Widget.ListView.StackMeasure(this, widthMeasureSpec, heightMeasureSpec);

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => Android.Widget.ListView.StackLayout(this);

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> _views = new List<RecyclerView>();

            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => -1;

            public bool HasStableIds { get; set; }

            public virtual void OnViewRecycled(ViewHolder holder)
            {
            }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView)
            {
            }

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView)
            {
            }

            internal void Attach(RecyclerView view)
            {
                _views.Add(view);
                OnAttachedToRecyclerView(view);
            }

            internal void Detach(RecyclerView view)
            {
                _views.Remove(view);
                OnDetachedFromRecyclerView(view);
            }

            public void NotifyDataSetChanged() => Changed();

            public void NotifyItemChanged(int position) => Changed();

            public void NotifyItemChanged(int position, Java.Lang.Object payload) => Changed();

            public void NotifyItemInserted(int position) => Changed();

            public void NotifyItemRemoved(int position) => Changed();

            public void NotifyItemMoved(int fromPosition, int toPosition) => Changed();

            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Changed();

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => Changed();

            private void Changed()
            {
                foreach (var view in _views.ToArray())
                    view.Rebuild();
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = -1;

            public int LayoutPosition => AdapterPosition;

            public int Position => AdapterPosition;

            public int ItemViewType { get; internal set; }

            public long ItemId => -1;

            public bool IsRecyclable { get; private set; } = true;

            public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            public virtual bool CanScrollVertically() => false;

            public virtual bool CanScrollHorizontally() => false;
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
            }

            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state)
            {
            }

            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
            }
        }

        public abstract class ItemAnimator : Java.Lang.Object
        {
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }

            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }
        }

        public void AddOnScrollListener(OnScrollListener listener)
        {
        }

        public class ScrollChangeEventArgs : EventArgs
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public override bool CanScrollVertically() => Orientation == Vertical;

        public override bool CanScrollHorizontally() => Orientation == Horizontal;

        public int FindFirstVisibleItemPosition() => 0;
    }

}

namespace Android.Support.V7.Widget.Helper
{
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public ItemTouchHelper(Callback callback)
        {
        }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
        }

        public abstract class Callback : Java.Lang.Object
        {
        }
    }
}
