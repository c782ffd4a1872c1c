// Stand-in for the support library's v4 widgets: DrawerLayout (a side drawer that opens and closes, with drawer
// listeners) and NestedScrollView.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.Widget
{
    using View = global::Android.Views.View;

    public class DrawerLayout : ViewGroup
    {
        private readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();
        private readonly HashSet<View> _open = new HashSet<View>();

        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;

        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        public void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);

        /// <summary>
        /// Android's DrawerLayout throws IllegalArgumentException when no drawer has the gravity.
        /// This stub falls back to any drawer child and does nothing when there is none. Listeners
        /// and DrawerOpened also run at once, not after the slide settles.
        /// </summary>
        public void OpenDrawer(int gravity) => OpenDrawer(FindDrawer(gravity));

        public void OpenDrawer(View drawerView)
        {
            if (drawerView == null || !_open.Add(drawerView))
                return;
            RequestLayout();
            foreach (var listener in _listeners.ToArray())
                listener.OnDrawerOpened(drawerView);
            DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawerView));
        }

        public void CloseDrawer(int gravity) => CloseDrawer(FindDrawer(gravity));

        public void CloseDrawer(View drawerView)
        {
            if (drawerView == null || !_open.Remove(drawerView))
                return;
            RequestLayout();
            foreach (var listener in _listeners.ToArray())
                listener.OnDrawerClosed(drawerView);
            DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawerView));
        }

        // The back key closes an open drawer first (see ActivityHost.BackPress).
        internal bool HasOpenDrawer => _open.Count > 0;

        public void CloseDrawers()
        {
            foreach (var drawer in new List<View>(_open))
                CloseDrawer(drawer);
        }

        public bool IsDrawerOpen(int drawerGravity) => FindDrawer(drawerGravity) is View drawer && _open.Contains(drawer);

        // The child laid out as a drawer on that side (its layout_gravity); any drawer child for Start when none says so.
        private View FindDrawer(int gravity)
        {
            // Start (8388611) masked with the horizontal mask (7) leaves 3, the Left value. So a
            // start drawer is always matched as left here, where Android resolves start by layout
            // direction.
            var horizontal = gravity & (int)GravityFlags.HorizontalGravityMask;
            View anyDrawer = null;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var childGravity = (int)((child.LayoutParameters as LayoutParams)?.Gravity ?? GravityFlags.NoGravity);
                if (childGravity == 0)
                    continue;
                anyDrawer = anyDrawer ?? child;
                if ((childGravity & (int)GravityFlags.HorizontalGravityMask) == horizontal)
                    return child;
            }
            return anyDrawer;
        }

        // Children share the box; a closed drawer lies beside it (left of it for a start drawer, right for an end one).
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var gravity = (int)((child.LayoutParameters as LayoutParams)?.Gravity ?? GravityFlags.NoGravity) & (int)GravityFlags.HorizontalGravityMask;
                if (gravity == 0 || _open.Contains(child))
                    continue;
                var toRight = gravity == ((int)GravityFlags.Right & (int)GravityFlags.HorizontalGravityMask);
                var left = toRight ? r - l : -child.MeasuredWidth;
                child.Layout(left, child.Top, left + child.MeasuredWidth, child.Top + child.MeasuredHeight);
            }
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams ? p : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public GravityFlags Gravity;

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams drawer)
                    Gravity = drawer.Gravity;
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                Gravity = ParseGravity(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_gravity"));
            }
        }

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);

            void OnDrawerOpened(View drawerView);
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(View drawerView)
            {
                DrawerView = drawerView;
            }

            public View DrawerView { get; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(View drawerView)
            {
                DrawerView = drawerView;
            }

            public View DrawerView { get; }
        }
    }

    public class NestedScrollView : FrameLayout
    {
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
