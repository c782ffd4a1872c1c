// Stand-in for the android.widget layouts: LinearLayout (children stacked along its orientation, weights shared
// out), FrameLayout and RelativeLayout (children laid over each other in the box; relative rules are kept, not
// solved), ScrollView / HorizontalScrollView (one child, scroll position kept) - with their layout parameters.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1,
    }

    public enum LayoutRules
    {
        Below = 3,
        AlignParentLeft = 9,
        AlignParentTop = 10,
        AlignParentRight = 11,
        AlignParentBottom = 12,
        CenterInParent = 13,
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            const string android = XmlAttributeSet.AndroidNamespace;
            if (attrs?.GetAttributeValue(android, "orientation") == "vertical")
                Orientation = Orientation.Vertical;
            var gravity = attrs?.GetAttributeValue(android, "gravity");
            if (gravity != null)
                Gravity = LayoutParams.ParseGravity(gravity);
            var weightSum = attrs?.GetAttributeValue(android, "weightSum");
            if (weightSum != null)
                WeightSum = float.Parse(weightSum, System.Globalization.CultureInfo.InvariantCulture);
        }

        public Orientation Orientation { get; set; }

        public GravityFlags Gravity { get; private set; }

        public float WeightSum { get; set; } = -1f;

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return Orientation == Orientation.Horizontal
                ? new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                : new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams ? p : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        // Children one after the other along the orientation; space left over is shared by weight.
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var vertical = Orientation == Orientation.Vertical;
            int used = 0, across = 0;
            float totalWeight = 0;
            var children = new List<View>();
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone)
                    continue;
                children.Add(child);
                var lp = child.LayoutParameters as LayoutParams;
                totalWeight += lp?.Weight ?? 0;
                if (vertical)
                    MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, used);
                else
                    MeasureChildWithMargins(child, widthMeasureSpec, used, heightMeasureSpec, 0);
                used += (vertical ? child.MeasuredHeight + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0)
                    : child.MeasuredWidth + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0));
            }
            var spec = vertical ? heightMeasureSpec : widthMeasureSpec;
            var available = MeasureSpec.GetSize(spec) - (vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight);
            if (totalWeight > 0 && MeasureSpec.GetMode(spec) != MeasureSpecMode.Unspecified)
            {
                var sum = WeightSum > 0 ? WeightSum : totalWeight;
                var extra = Math.Max(0, available - used);
                used = 0;
                foreach (var child in children)
                {
                    var lp = (LayoutParams)child.LayoutParameters;
                    if (lp.Weight > 0)
                    {
                        var size = (vertical ? child.MeasuredHeight : child.MeasuredWidth) + (int)(extra * lp.Weight / sum);
                        var exact = MeasureSpec.MakeMeasureSpec(Math.Max(0, size), MeasureSpecMode.Exactly);
                        if (vertical)
                            child.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight + lp.LeftMargin + lp.RightMargin, lp.Width), exact);
                        else
                            child.Measure(exact, GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom + lp.TopMargin + lp.BottomMargin, lp.Height));
                    }
                    used += vertical ? child.MeasuredHeight + lp.TopMargin + lp.BottomMargin : child.MeasuredWidth + lp.LeftMargin + lp.RightMargin;
                }
            }
            foreach (var child in children)
            {
                var lp = child.LayoutParameters as LayoutParams;
                across = Math.Max(across, vertical ? child.MeasuredWidth + (lp?.LeftMargin ?? 0) + (lp?.RightMargin ?? 0)
                    : child.MeasuredHeight + (lp?.TopMargin ?? 0) + (lp?.BottomMargin ?? 0));
            }
            int width, height;
            if (vertical)
            {
                width = Math.Max(across + PaddingLeft + PaddingRight, SuggestedMinimumWidth);
                height = Math.Max(used + PaddingTop + PaddingBottom, SuggestedMinimumHeight);
            }
            else
            {
                width = Math.Max(used + PaddingLeft + PaddingRight, SuggestedMinimumWidth);
                height = Math.Max(across + PaddingTop + PaddingBottom, SuggestedMinimumHeight);
            }
            SetMeasuredDimension(ResolveSize(width, widthMeasureSpec), ResolveSize(height, heightMeasureSpec));
        }

        /// <summary>
        /// Neither the layout's Gravity nor a child's layout_gravity is read here: each child is
        /// placed at the start padding plus its margins and left at its measured size. Android's
        /// LinearLayout aligns children by these gravities, and its SetGravity fills in Start and
        /// Top when they are missing, while this SetGravity stores the value unchanged.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var vertical = Orientation == Orientation.Vertical;
            var position = vertical ? PaddingTop : PaddingLeft;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.Visibility == ViewStates.Gone)
                    continue;
                var lp = child.LayoutParameters as LayoutParams;
                if (vertical)
                {
                    var top = position + (lp?.TopMargin ?? 0);
                    var left = PaddingLeft + (lp?.LeftMargin ?? 0);
                    child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
                    position = top + child.MeasuredHeight + (lp?.BottomMargin ?? 0);
                }
                else
                {
                    var left = position + (lp?.LeftMargin ?? 0);
                    var top = PaddingTop + (lp?.TopMargin ?? 0);
                    child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
                    position = left + child.MeasuredWidth + (lp?.RightMargin ?? 0);
                }
            }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public float Weight;
            public GravityFlags Gravity = GravityFlags.NoGravity;

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams linear)
                {
                    Weight = linear.Weight;
                    Gravity = linear.Gravity;
                }
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                const string android = XmlAttributeSet.AndroidNamespace;
                var weight = attrs?.GetAttributeValue(android, "layout_weight");
                if (weight != null)
                    Weight = float.Parse(weight, System.Globalization.CultureInfo.InvariantCulture);
                Gravity = ParseGravity(attrs?.GetAttributeValue(android, "layout_gravity"));
            }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams ? p : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public GravityFlags Gravity = GravityFlags.NoGravity;

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams frame)
                    Gravity = frame.Gravity;
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                Gravity = ParseGravity(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "layout_gravity"));
            }
        }
    }

    /// <summary>
    /// The rules a child carries are stored in its LayoutParams, but nothing in this class reads
    /// them. Android's RelativeLayout measures and places each child by its rules.
    /// </summary>
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams ? p : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            private readonly Dictionary<LayoutRules, int> _rules = new Dictionary<LayoutRules, int>();

            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
                if (source is LayoutParams relative)
                {
                    foreach (var rule in relative._rules)
                        _rules[rule.Key] = rule.Value;
                }
            }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs == null)
                    return;
                // Only the six rules of the LayoutRules enum are looked for in XML, so any other
                // layout_ rule attribute is dropped. A rule set to "false" is skipped rather than
                // cleared.
                foreach (LayoutRules rule in Enum.GetValues(typeof(LayoutRules)))
                {
                    var name = "layout_" + char.ToLowerInvariant(rule.ToString()[0]) + rule.ToString().Substring(1);
                    var value = attrs.GetAttributeValue(XmlAttributeSet.AndroidNamespace, name);
                    if (value == null)
                        continue;
                    if (value == "true")
                        _rules[rule] = -1;
                    else if (value.StartsWith("@"))
                        _rules[rule] = Android.Content.Res.ResourceTable.ResolveReference(value);
                }
            }

            public void AddRule(LayoutRules verb) => _rules[verb] = -1;

            public void AddRule(LayoutRules verb, int subject) => _rules[verb] = subject;
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The length is dropped and nothing is kept, while Android's ScrollView stores it for
        /// drawing its fading edges.
        /// </summary>
        public void SetFadingEdgeLength(int length)
        {
        }

        // The child may be as tall as it likes.
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var child = GetChildAt(0);
            if (child != null && child.Visibility != ViewStates.Gone)
            {
                var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
                child.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, lp.Width),
                    MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            }
            SetMeasuredDimension(ResolveSize((child?.MeasuredWidth ?? 0) + PaddingLeft + PaddingRight, widthMeasureSpec),
                ResolveSize((child?.MeasuredHeight ?? 0) + PaddingTop + PaddingBottom, heightMeasureSpec));
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Here the view jumps straight to the position, while Android's SmoothScrollTo animates
        /// there.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);

        // The child may be as wide as it likes.
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var child = GetChildAt(0);
            if (child != null && child.Visibility != ViewStates.Gone)
            {
                var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
                child.Measure(MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified),
                    GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom, lp.Height));
            }
            SetMeasuredDimension(ResolveSize((child?.MeasuredWidth ?? 0) + PaddingLeft + PaddingRight, widthMeasureSpec),
                ResolveSize((child?.MeasuredHeight ?? 0) + PaddingTop + PaddingBottom, heightMeasureSpec));
        }
    }
}
