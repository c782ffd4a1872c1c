// Stand-in for the support library's RecyclerView: a list whose adapter makes a view holder per item. Without
// scrolling on a screen, every item is made and bound (no recycling); as on Android, the items are made at the next
// layout pass, so a new adapter or NotifyDataSetChanged rebuilds them there.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    using View = global::Android.Views.View;

    public class RecyclerView : ViewGroup
    {
        private Adapter _adapter;
        private bool _itemsChanged;
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        private LayoutManager _layoutManager;

        /// <summary>
        /// The manager is only stored. Measuring and placing go through ListView.StackMeasure and
        /// StackLayout whatever its orientation or reverse setting, whereas on Android the layout
        /// manager places the items.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout) => _layoutManager = layout;

        public Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.Detach(this);
            _adapter = adapter;
            _adapter?.Attach(this);
            ItemsChanged();
        }

        /// <summary>
        /// Decorations are only stored: neither OnDraw nor GetItemOffsets is called. Android draws
        /// them and adds their offsets around each item.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        // The items are made again at the next layout pass.
        internal void ItemsChanged()
        {
            _itemsChanged = true;
            RequestLayout();
        }

        // Makes and binds a holder for every item.
        internal void Rebuild()
        {
            _itemsChanged = false;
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

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (_itemsChanged)
                Rebuild();
            Android.Widget.ListView.StackMeasure(this, widthMeasureSpec, heightMeasureSpec);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => Android.Widget.ListView.StackLayout(this);

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> _views = new List<RecyclerView>();

            protected Adapter()
            {
            }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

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

            private void Changed()
            {
                foreach (var view in _views.ToArray())
                    view.ItemsChanged();
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = -1;

            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
            }

            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
            }
        }

        public class State : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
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
    }
}
