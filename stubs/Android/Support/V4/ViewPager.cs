// Stand-in for the support library's ViewPager and PagerAdapter: pages from an adapter, the current one and up to
// OffscreenPageLimit on each side made and kept as children (pages lie side by side, the current one in view).
// SetCurrentItem moves to a page and raises PageSelected.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    using View = global::Android.Views.View;

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        protected PagerAdapter()
        {
        }

        public abstract int Count { get; }

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new NotSupportedException("Required method destroyItem was not overridden");

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();

        public void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);

        public void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        private int _currentItem;
        private int _offscreenPageLimit = 1;
        private readonly Dictionary<int, Java.Lang.Object> _items = new Dictionary<int, Java.Lang.Object>();
        private readonly AdapterObserver _observer;
        private bool _firstLayout = true;

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _observer = new AdapterObserver(this);
        }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.UnregisterDataSetObserver(_observer);
                    _adapter.StartUpdate(this);
                    foreach (var item in _items.ToList())
                        _adapter.DestroyItem(this, item.Key, item.Value);
                    _adapter.FinishUpdate(this);
                    _items.Clear();
                    RemoveAllViews();
                }
                var old = _adapter;
                _adapter = value;
                _currentItem = 0;
                AdapterChange?.Invoke(this, new AdapterChangeEventArgs(this, old, value));
                if (_adapter != null)
                {
                    _adapter.RegisterDataSetObserver(_observer);
                    Populate();
                }
            }
        }

        public int CurrentItem
        {
            get => _currentItem;
            set => SetCurrentItem(value, true);
        }

        public int OffscreenPageLimit
        {
            get => _offscreenPageLimit;
            set
            {
                _offscreenPageLimit = Math.Max(1, value);
                Populate();
            }
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public event EventHandler<PageScrolledEventArgs> PageScrolled;

        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        public event EventHandler<AdapterChangeEventArgs> AdapterChange;

        /// <summary>
        /// smoothScroll is ignored here. The page switches at once, and if it changed,
        /// PageSelected, one PageScrolled with zero offset and a PageScrollStateChanged of 0 follow
        /// in that order. Android animates the move when smoothScroll is true and reports the
        /// scroll states and offsets as it goes.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count == 0)
                return;
            item = Math.Max(0, Math.Min(item, _adapter.Count - 1));
            var changed = item != _currentItem;
            _currentItem = item;
            Populate();
            if (!changed)
                return;
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            PageScrolled?.Invoke(this, new PageScrolledEventArgs(item, 0, 0));
            PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(0));
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            _firstLayout = false;
            Populate();
        }

        // Makes the pages around the current one and drops the others, as the real pager does. Before the pager is in
        // a window (its first layout) nothing is made yet.
        internal void Populate()
        {
            if (_adapter == null || _firstLayout)
                return;
            var count = _adapter.Count;
            var first = Math.Max(0, _currentItem - _offscreenPageLimit);
            var last = Math.Min(count - 1, _currentItem + _offscreenPageLimit);
            _adapter.StartUpdate(this);
            foreach (var item in _items.Where(i => i.Key < first || i.Key > last || i.Key >= count).ToList())
            {
                _items.Remove(item.Key);
                _adapter.DestroyItem(this, item.Key, item.Value);
            }
            for (var position = first; position <= last; position++)
            {
                if (!_items.ContainsKey(position))
                    _items[position] = _adapter.InstantiateItem(this, position);
            }
            if (_items.TryGetValue(_currentItem, out var current))
                _adapter.SetPrimaryItem(this, _currentItem, current);
            _adapter.FinishUpdate(this);
            RequestLayout();
        }

        private void DataSetChanged()
        {
            foreach (var item in _items.ToList())
            {
                // Only PositionNone is acted on here, and any other returned position is ignored.
                // Android also moves a page that reports a different position to that index, and
                // keeps the current page on the item that moved.
                var newPosition = _adapter.GetItemPosition(item.Value);
                if (newPosition == PagerAdapter.PositionNone)
                {
                    _items.Remove(item.Key);
                    _adapter.StartUpdate(this);
                    _adapter.DestroyItem(this, item.Key, item.Value);
                    _adapter.FinishUpdate(this);
                }
            }
            if (_currentItem >= _adapter.Count)
                _currentItem = Math.Max(0, _adapter.Count - 1);
            Populate();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (_firstLayout)
            {
                _firstLayout = false;
                Populate();
            }
            var width = View.GetDefaultSize(0, widthMeasureSpec);
            var height = View.GetDefaultSize(0, heightMeasureSpec);
            var childWidth = MeasureSpec.MakeMeasureSpec(Math.Max(0, width - PaddingLeft - PaddingRight), MeasureSpecMode.Exactly);
            var childHeight = MeasureSpec.MakeMeasureSpec(Math.Max(0, height - PaddingTop - PaddingBottom), MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Unspecified ? MeasureSpecMode.Unspecified : MeasureSpecMode.Exactly);
            for (var i = 0; i < ChildCount; i++)
                GetChildAt(i).Measure(childWidth, childHeight);
            SetMeasuredDimension(width, height);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var width = r - l;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var position = _items.Keys.FirstOrDefault(p => _adapter.IsViewFromObject(child, _items[p]));
                var left = (position - _currentItem) * width + PaddingLeft;
                child.Layout(left, PaddingTop, left + child.MeasuredWidth, PaddingTop + child.MeasuredHeight);
            }
        }

        private sealed class AdapterObserver : DataSetObserver
        {
            private readonly ViewPager _pager;

            public AdapterObserver(ViewPager pager)
            {
                _pager = pager;
            }

            public override void OnChanged() => _pager.DataSetChanged();
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }

        public class PageScrolledEventArgs : EventArgs
        {
            public PageScrolledEventArgs(int position, float positionOffset, int positionOffsetPixels)
            {
                Position = position;
                PositionOffset = positionOffset;
                PositionOffsetPixels = positionOffsetPixels;
            }

            public int Position { get; }

            public float PositionOffset { get; }

            public int PositionOffsetPixels { get; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state)
            {
                State = state;
            }

            public int State { get; }
        }

        public class AdapterChangeEventArgs : EventArgs
        {
            public AdapterChangeEventArgs(ViewPager viewPager, PagerAdapter oldAdapter, PagerAdapter newAdapter)
            {
                ViewPager = viewPager;
                OldAdapter = oldAdapter;
                NewAdapter = newAdapter;
            }

            public ViewPager ViewPager { get; }

            public PagerAdapter OldAdapter { get; }

            public PagerAdapter NewAdapter { get; }
        }
    }

    public static class GravityCompat
    {
        public const int Start = 8388611;
    }
}
