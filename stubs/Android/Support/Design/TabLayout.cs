// Stand-in for the design library's TabLayout: a horizontal scroll view whose first child is the strip of tab views
// (each a TabView holding an icon and a text view, or the tab's custom view), as in the real widget. Tapping a tab
// view selects the tab: TabSelected / TabUnselected / TabReselected are raised. SetupWithViewPager keeps the tabs and
// the pager's pages in step: a selected tab moves the pager before TabSelected is raised, so a handler that selects
// another tab is not undone by the pager.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    using View = global::Android.Views.View;

    public class TabLayout : HorizontalScrollView
    {
        private readonly List<Tab> _tabs = new List<Tab>();
        private readonly LinearLayout _strip;
        private Tab _selected;
        private ViewPager _viewPager;
        private PagerObserver _pagerObserver;

        public TabLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _strip = new LinearLayout(context) { Orientation = Android.Widget.Orientation.Horizontal };
            AddView(_strip, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
        }

        /// <summary>
        /// Creates no tab strip here, unlike Mono.Android, where this constructor wraps a Java
        /// widget that already exists.
        /// </summary>
        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int TabCount => _tabs.Count;

        public int SelectedTabPosition => _selected?.Position ?? -1;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public event EventHandler<TabUnselectedEventArgs> TabUnselected;

        public event EventHandler<TabReselectedEventArgs> TabReselected;

        public Tab NewTab() => new Tab(this);

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public virtual void AddTab(Tab tab) => AddTab(tab, _tabs.Count == 0);

        public virtual void AddTab(Tab tab, bool setSelected) => Insert(tab, _tabs.Count, setSelected);

        private void Insert(Tab tab, int position, bool setSelected)
        {
            if (tab.Parent != this)
                throw new ArgumentException("Tab belongs to a different TabLayout.");
            _tabs.Insert(position, tab);
            _strip.AddView(tab.View, position, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
            if (setSelected)
                tab.Select();
        }

        public void RemoveAllTabs()
        {
            _tabs.Clear();
            _strip.RemoveAllViews();
            _selected = null;
        }

        /// <summary>
        /// Does nothing here; the real TabLayout scrolls the strip and moves the selection
        /// indicator to the given position.
        /// </summary>
        public void SetScrollPosition(int position, float positionOffset, bool updateSelectedText)
        {
        }

        // One tab per page of the pager, titled by the adapter; selecting either one moves the other.
        public void SetupWithViewPager(ViewPager viewPager)
        {
            if (_viewPager != null)
            {
                _viewPager.PageSelected -= OnPageSelected;
                _viewPager.AdapterChange -= OnAdapterChange;
                if (_pagerObserver != null)
                    _viewPager.Adapter?.UnregisterDataSetObserver(_pagerObserver);
            }
            _viewPager = viewPager;
            if (viewPager == null)
                return;
            viewPager.PageSelected += OnPageSelected;
            viewPager.AdapterChange += OnAdapterChange;
            _pagerObserver = new PagerObserver(this);
            viewPager.Adapter?.RegisterDataSetObserver(_pagerObserver);
            PopulateFromPager();
        }

        private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            if (SelectedTabPosition != e.Position)
                GetTabAt(e.Position)?.Select();
        }

        private void OnAdapterChange(object sender, ViewPager.AdapterChangeEventArgs e)
        {
            e.OldAdapter?.UnregisterDataSetObserver(_pagerObserver);
            e.NewAdapter?.RegisterDataSetObserver(_pagerObserver);
            PopulateFromPager();
        }

        private void PopulateFromPager()
        {
            RemoveAllTabs();
            var adapter = _viewPager?.Adapter;
            if (adapter == null)
                return;
            for (var i = 0; i < adapter.Count; i++)
                AddTab(NewTab().SetText(adapter.GetPageTitle(i)), false);
            if (adapter.Count > 0)
                GetTabAt(Math.Min(_viewPager.CurrentItem, adapter.Count - 1)).Select();
        }

        internal void SelectTab(Tab tab)
        {
            var previous = _selected;
            if (previous == tab)
            {
                TabReselected?.Invoke(this, new TabReselectedEventArgs(tab));
                return;
            }
            _selected = tab;
            if (previous != null)
            {
                previous.View.Selected = false;
                TabUnselected?.Invoke(this, new TabUnselectedEventArgs(previous));
            }
            tab.View.Selected = true;
            if (_viewPager != null && _viewPager.CurrentItem != tab.Position)
                _viewPager.SetCurrentItem(tab.Position, true);
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }

        internal int PositionOf(Tab tab) => _tabs.IndexOf(tab);

        private sealed class PagerObserver : DataSetObserver
        {
            private readonly TabLayout _layout;

            public PagerObserver(TabLayout layout)
            {
                _layout = layout;
            }

            public override void OnChanged() => _layout.PopulateFromPager();
        }

        public sealed class Tab : Java.Lang.Object
        {
            internal Tab(TabLayout parent)
            {
                Parent = parent;
                View = new TabView(parent.Context, this);
            }

            internal TabLayout Parent { get; }

            public TabView View { get; }

            public int Position => Parent.PositionOf(this);

            public string Text => View.TextView.Text;

            public View CustomView { get; private set; }

            public Tab SetText(string text)
            {
                View.TextView.Text = text ?? string.Empty;
                return this;
            }

            public Tab SetCustomView(View view)
            {
                CustomView = view;
                View.ShowCustomView(view);
                return this;
            }

            public Tab SetCustomView(int layoutResId) => SetCustomView(LayoutInflater.From(Parent.Context).Inflate(layoutResId, View, false));

            public void Select()
            {
                if (Position >= 0)
                    Parent.SelectTab(this);
            }
        }

        // The view of one tab: an icon and a text view, or the tab's custom view; a tap selects the tab.
        public class TabView : LinearLayout
        {
            private readonly Tab _tab;

            internal TabView(Context context, Tab tab) : base(context)
            {
                _tab = tab;
                Orientation = Android.Widget.Orientation.Vertical;
                Clickable = true;
                // The title's id is the design library's (design_layout_tab_text: android:id/text1).
                IconView = new ImageView(context) { Visibility = ViewStates.Gone };
                TextView = new TextView(context) { Id = global::Android.Resource.Id.Text1 };
                AddView(IconView);
                AddView(TextView);
                Click += (sender, e) => _tab.Select();
            }

            internal ImageView IconView { get; }

            internal TextView TextView { get; }

            internal void ShowCustomView(View view)
            {
                for (var i = ChildCount - 1; i >= 0; i--)
                {
                    var child = GetChildAt(i);
                    if (child != IconView && child != TextView)
                        RemoveViewAt(i);
                }
                if (view == null)
                {
                    TextView.Visibility = ViewStates.Visible;
                    return;
                }
                if (view.Parent is ViewGroup parent)
                    parent.RemoveView(view);
                AddView(view);
                IconView.Visibility = ViewStates.Gone;
                TextView.Visibility = ViewStates.Gone;
            }
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }

        public class TabUnselectedEventArgs : EventArgs
        {
            public TabUnselectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }

        public class TabReselectedEventArgs : EventArgs
        {
            public TabReselectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }
    }
}
