// Stand-in for android.view.ViewGroup and its layout parameters: a view with ordered children, finding views by id
// through the subtree, and a plain measure/layout (children stacked in the parent's box, as a FrameLayout does).
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        Top = 48,
        Bottom = 80,
        Center = 17,
        Start = 8388611,
        HorizontalGravityMask = 7,
    }

    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;

        /// <summary>
        /// The transition is only stored here; adding or removing children runs no animation,
        /// unlike Android, which animates those changes when a transition is set.
        /// </summary>
        public LayoutTransition LayoutTransition { get; set; }

        internal override IEnumerable<View> ChildViews => _children.ToArray();

        public event EventHandler<ChildViewAddedEventArgs> ChildViewAdded;

        public event EventHandler<ChildViewRemovedEventArgs> ChildViewRemoved;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            var layoutParams = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            AddView(child, index, layoutParams);
        }

        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (@params != null && !CheckLayoutParams(@params))
                @params = GenerateLayoutParams(@params);
            child.LayoutParameters = @params;
            // An index past the end appends the child here, whereas Android throws
            // IndexOutOfBoundsException for an index greater than the child count; only a negative
            // index appends in both.
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
            child.Parent = this;
            OnViewAdded(child);
            ChildViewAdded?.Invoke(this, new ChildViewAddedEventArgs(this, child));
            if (IsAttachedToWindow)
                child.DispatchAttachedToWindow();
            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            var index = _children.IndexOf(view);
            if (index >= 0)
                RemoveViewAt(index);
        }

        public virtual void RemoveViewAt(int index)
        {
            var child = _children[index];
            if (child.IsAttachedToWindow)
                child.DispatchDetachedFromWindow();
            _children.RemoveAt(index);
            child.Parent = null;
            OnViewRemoved(child);
            ChildViewRemoved?.Invoke(this, new ChildViewRemovedEventArgs(this, child));
            RequestLayout();
        }

        /// <summary>
        /// This stub requests a layout through RemoveView, unlike Android, whose removeViewInLayout
        /// removes the child without requesting one.
        /// </summary>
        public void RemoveViewInLayout(View view) => RemoveView(view);

        public virtual void RemoveAllViews()
        {
            for (var i = _children.Count - 1; i >= 0; i--)
                RemoveViewAt(i);
        }

        public virtual void OnViewAdded(View child)
        {
        }

        public virtual void OnViewRemoved(View child)
        {
        }

        public void BringChildToFront(View child)
        {
            // Only the order changes here; Android also requests a layout and invalidates after
            // moving the child to the end.
            if (_children.Remove(child))
                _children.Add(child);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        internal override View FindViewTraversal(int id)
        {
            if (id != -1 && Id == id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        // --- layout parameters ---

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        /// <summary>
        /// The base class builds MarginLayoutParams here, unlike Android's ViewGroup, which builds
        /// plain LayoutParams from the attributes.
        /// </summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p;

        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

        // --- measure and layout: the children share the parent's box ---

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int maxWidth = 0, maxHeight = 0;
            foreach (var child in _children)
            {
                if (child.Visibility == ViewStates.Gone)
                    continue;
                MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var margins = child.LayoutParameters as MarginLayoutParams;
                maxWidth = Math.Max(maxWidth, child.MeasuredWidth + (margins?.LeftMargin ?? 0) + (margins?.RightMargin ?? 0));
                maxHeight = Math.Max(maxHeight, child.MeasuredHeight + (margins?.TopMargin ?? 0) + (margins?.BottomMargin ?? 0));
            }
            maxWidth = Math.Max(maxWidth + PaddingLeft + PaddingRight, SuggestedMinimumWidth);
            maxHeight = Math.Max(maxHeight + PaddingTop + PaddingBottom, SuggestedMinimumHeight);
            SetMeasuredDimension(ResolveSize(maxWidth, widthMeasureSpec), ResolveSize(maxHeight, heightMeasureSpec));
        }

        /// <summary>
        /// Each child sits at the padding-plus-margin corner; unlike Android's FrameLayout, no
        /// layout_gravity is applied.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var child in _children)
            {
                if (child.Visibility == ViewStates.Gone)
                    continue;
                var margins = child.LayoutParameters as MarginLayoutParams;
                var left = PaddingLeft + (margins?.LeftMargin ?? 0);
                var top = PaddingTop + (margins?.TopMargin ?? 0);
                child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
            }
        }

        protected void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            var margins = lp as MarginLayoutParams;
            child.Measure(
                GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (margins?.LeftMargin ?? 0) + (margins?.RightMargin ?? 0) + widthUsed, lp.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (margins?.TopMargin ?? 0) + (margins?.BottomMargin ?? 0) + heightUsed, lp.Height));
        }

        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var specMode = MeasureSpec.GetMode(spec);
            var size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0)
                return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (childDimension == LayoutParams.MatchParent)
                return specMode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, specMode);
            return specMode == MeasureSpecMode.Unspecified ? MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified) : MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public int Width;
            public int Height;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source)
            {
                Width = source.Width;
                Height = source.Height;
            }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                Width = Size(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_width"));
                Height = Size(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_height"));
            }

            internal static int Size(string text)
            {
                switch (text)
                {
                    // A missing attribute gives WrapContent here, whereas Android throws a
                    // RuntimeException asking for layout_width or layout_height.
                    case null:
                    case "wrap_content": return WrapContent;
                    case "match_parent":
                    case "fill_parent": return MatchParent;
                    default: return Pixels(text);
                }
            }

            internal static int Pixels(string text)
            {
                var resources = Android.Content.Res.Resources.App;
                return (int)Math.Round(Android.Content.Res.Resources.ParseDimension(text, resources.DisplayMetrics));
            }

            internal static GravityFlags ParseGravity(string text)
            {
                var gravity = GravityFlags.NoGravity;
                if (string.IsNullOrEmpty(text))
                    return gravity;
                foreach (var part in text.Split('|'))
                {
                    var name = part.Trim().Replace("_", "");
                    if (Enum.TryParse<GravityFlags>(name, true, out var flag))
                        gravity |= flag;
                }
                return gravity;
            }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public int LeftMargin;
            public int TopMargin;
            public int RightMargin;
            public int BottomMargin;

            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams margins)
                    SetMargins(margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin);
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs == null)
                    return;
                const string android = XmlAttributeSet.AndroidNamespace;
                var margin = attrs.GetAttributeValue(android, "layout_margin");
                var all = margin == null ? 0 : Pixels(margin);
                // A side-specific margin overrides layout_margin here, while in Android
                // layout_margin wins over all others; Start and End are also folded into Left and
                // Right rather than resolved by layout direction.
                LeftMargin = Or(attrs.GetAttributeValue(android, "layout_marginLeft") ?? attrs.GetAttributeValue(android, "layout_marginStart") ?? attrs.GetAttributeValue(android, "layout_marginHorizontal"), all);
                RightMargin = Or(attrs.GetAttributeValue(android, "layout_marginRight") ?? attrs.GetAttributeValue(android, "layout_marginEnd") ?? attrs.GetAttributeValue(android, "layout_marginHorizontal"), all);
                TopMargin = Or(attrs.GetAttributeValue(android, "layout_marginTop") ?? attrs.GetAttributeValue(android, "layout_marginVertical"), all);
                BottomMargin = Or(attrs.GetAttributeValue(android, "layout_marginBottom") ?? attrs.GetAttributeValue(android, "layout_marginVertical"), all);
            }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }

            private static int Or(string text, int fallback) => text == null ? fallback : Pixels(text);
        }

        public class ChildViewAddedEventArgs : EventArgs
        {
            public ChildViewAddedEventArgs(View parent, View child)
            {
                Parent = parent;
                Child = child;
            }

            public View Parent { get; }

            public View Child { get; }
        }

        public class ChildViewRemovedEventArgs : EventArgs
        {
            public ChildViewRemovedEventArgs(View parent, View child)
            {
                Parent = parent;
                Child = child;
            }

            public View Parent { get; }

            public View Child { get; }
        }
    }
}
