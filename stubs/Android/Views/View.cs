// Stand-in for android.view.View: a node of the view tree with an id, visibility, enabled and focus state, a tag,
// layout parameters, padding, a background, and the click / touch / focus events. It draws nothing; a plain measure
// and layout pass (see Window) gives it a size.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public enum LayerType
    {
        Software = 1,
        Hardware = 2,
    }

    public enum TextAlignment
    {
        Center = 4,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000),
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
    }

    public class View : Java.Lang.Object
    {
        private readonly Context _context;
        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private IOnTouchListener _onTouchListener;
        private ViewGroup.LayoutParams _layoutParams;
        private int _left, _top, _right, _bottom;
        private int _measuredWidth, _measuredHeight;

        public View(Context context)
        {
            _context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        /// <summary>
        /// defStyleAttr and defStyleRes are ignored, and no theme or style is applied here; Android
        /// takes default attribute values from them.
        /// </summary>
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        {
            _context = context;
            if (attrs != null)
                ApplyAttributes(attrs);
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context => _context;

        public Resources Resources => _context?.Resources ?? Resources.App;

        public virtual int Id { get; set; } = -1;

        public Java.Lang.Object Tag { get; set; }

        public string ContentDescription { get; set; }

        // The layout element the view was inflated from (its name and attributes); null for a view made in code.
        public IAttributeSet InflatedAttributes { get; internal set; }

        public virtual ViewStates Visibility
        {
            get => _visibility;
            set
            {
                if (_visibility == value)
                    return;
                var wasGone = _visibility == ViewStates.Gone || value == ViewStates.Gone;
                _visibility = value;
                if (value != ViewStates.Visible && IsFocused)
                    ClearFocus();
                // Only this view's OnVisibilityChanged runs here; Android also passes the change
                // down to every descendant.
                OnVisibilityChanged(this, value);
                if (wasGone)
                    RequestLayout();
            }
        }

        public virtual bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                RefreshDrawableState();
            }
        }

        public bool Clickable { get; set; }

        public virtual bool Selected { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public bool NestedScrollingEnabled { get; set; }

        public float Rotation { get; set; }

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        public TextAlignment TextAlignment { get; set; }

        public LayerType LayerType { get; private set; }

        public Android.Views.Animations.Animation Animation { get; private set; }

        public virtual Drawable Background { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View parent)
                    view = parent;
                return view;
            }
        }

        // The window the view's tree is shown in (set on the tree's root); null while detached.
        internal Window AttachedWindow { get; set; }

        internal Window Window => RootView.AttachedWindow;

        public bool IsAttachedToWindow { get; private set; }

        public IBinder WindowToken => IsAttachedToWindow ? Window?.Token : null;

        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => _layoutParams;
            set
            {
                _layoutParams = value;
                RequestLayout();
            }
        }

        // Shown: visible, and so are its parents up to an attached window.
        public bool IsShown
        {
            get
            {
                View view = this;
                while (true)
                {
                    if (view.Visibility != ViewStates.Visible)
                        return false;
                    if (!(view.Parent is View parent))
                        return view.IsAttachedToWindow;
                    view = parent;
                }
            }
        }

        // --- events ---

        public event EventHandler Click;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public event EventHandler ViewAttachedToWindow;

        public event EventHandler ViewDetachedFromWindow;

        public void SetOnTouchListener(IOnTouchListener listener) => _onTouchListener = listener;

        public bool HasOnClickListeners => Click != null;

        // A click as the user's tap makes it: runs the Click handlers.
        public virtual bool PerformClick()
        {
            var handled = false;
            var click = Click;
            if (click != null)
            {
                click(this, EventArgs.Empty);
                handled = true;
            }
            return handled;
        }

        // A touch event for this view: its Touch handlers or touch listener get it first, then OnTouchEvent.
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            // Touch handlers and the touch listener run even on a disabled view here; Android
            // calls its touch listener only while the view is enabled.
            var touch = Touch;
            if (touch != null)
            {
                var args = new TouchEventArgs(true, e);
                touch(this, args);
                if (args.Handled)
                    return true;
            }
            if (_onTouchListener != null && _onTouchListener.OnTouch(this, e))
                return true;
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled)
                return Clickable;
            // Any Up clicks at once here, even with no Down before it; Android clicks only when
            // the press began on this view and ended inside it, and it posts the click rather than
            // running it at once.
            if (e.Action == MotionEventActions.Up && (Clickable || HasOnClickListeners))
            {
                PerformClick();
                return true;
            }
            return Clickable || HasOnClickListeners;
        }

        // --- focus ---

        public bool IsFocused => Window != null ? Window.FocusedView == this : _unattachedFocus;

        private bool _unattachedFocus;

        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);

        public bool RequestFocus(FocusSearchDirection direction)
        {
            // Focusable alone is enough here; Android in touch mode also needs
            // FocusableInTouchMode, and it refuses focus under an ancestor that blocks descendant
            // focus.
            if (!(Focusable || FocusableInTouchMode) || Visibility != ViewStates.Visible || !Enabled)
                return false;
            var window = Window;
            if (window != null)
                window.SetFocus(this);
            else
                SetFocused(true);
            return true;
        }

        public virtual void ClearFocus()
        {
            var window = Window;
            if (window != null && window.FocusedView == this)
                window.SetFocus(null);
            else if (_unattachedFocus)
                SetFocused(false);
        }

        internal void SetFocused(bool focused)
        {
            if (Window == null)
                _unattachedFocus = focused;
            OnFocusChanged(focused, FocusSearchDirection.Down, null);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, focused));
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
        }

        // --- tree ---

        public View FindViewById(int id) => FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => id != -1 && Id == id ? this : null;

        internal void DispatchAttachedToWindow()
        {
            if (IsAttachedToWindow)
                return;
            IsAttachedToWindow = true;
            OnAttachedToWindow();
            ViewAttachedToWindow?.Invoke(this, EventArgs.Empty);
            foreach (var child in ChildViews)
                child.DispatchAttachedToWindow();
        }

        internal void DispatchDetachedFromWindow()
        {
            if (!IsAttachedToWindow)
                return;
            foreach (var child in ChildViews)
                child.DispatchDetachedFromWindow();
            if (IsFocused)
                ClearFocus();
            IsAttachedToWindow = false;
            OnDetachedFromWindow();
            ViewDetachedFromWindow?.Invoke(this, EventArgs.Empty);
        }

        internal virtual IEnumerable<View> ChildViews => Array.Empty<View>();

        protected virtual void OnAttachedToWindow()
        {
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        protected virtual void OnFinishInflate()
        {
        }

        internal void FinishInflate() => OnFinishInflate();

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
        }

        // --- size and position ---

        public int Left
        {
            get => _left;
            set => _left = value;
        }

        public int Top
        {
            get => _top;
            set => _top = value;
        }

        public int Right
        {
            get => _right;
            set => _right = value;
        }

        public int Bottom
        {
            get => _bottom;
            set => _bottom = value;
        }

        public int Width => _right - _left;

        public int Height => _bottom - _top;

        public int MeasuredWidth => _measuredWidth;

        public int MeasuredHeight => _measuredHeight;

        public int MinimumWidth { get; private set; }

        public int MinimumHeight { get; private set; }

        /// <summary>
        /// Only MinimumWidth or MinimumHeight counts here; Android uses the background's minimum
        /// size instead when that is larger.
        /// </summary>
        protected int SuggestedMinimumWidth => MinimumWidth;

        protected int SuggestedMinimumHeight => MinimumHeight;

        /// <summary>
        /// No layout is requested here, whereas Android's setMinimumHeight requests one.
        /// </summary>
        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;

        public float GetX() => _left + TranslationX;

        public float GetY() => _top + TranslationY;

        public void SetX(float x) => TranslationX = x - _left;

        public void SetY(float y) => TranslationY = y - _top;

        public void GetLocationInWindow(int[] location)
        {
            float x = 0, y = 0;
            View view = this;
            while (view != null)
            {
                // Rotation is left out; Android maps the point through each view's full transform,
                // with rotation and scale included.
                x += view.GetX() - view.ScrollX;
                y += view.GetY() - view.ScrollY;
                view = view.Parent as View;
            }
            location[0] = (int)(x + ScrollX);
            location[1] = (int)(y + ScrollY);
        }

        /// <summary>
        /// This is the same as the window location here; Android adds the window's offset on the
        /// screen.
        /// </summary>
        public void GetLocationOnScreen(int[] location) => GetLocationInWindow(location);

        /// <summary>
        /// OnMeasure runs on every call, with no cache and no check; Android's measure throws
        /// IllegalStateException when onMeasure sets no measured size.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(GetDefaultSize(SuggestedMinimumWidth, widthMeasureSpec), GetDefaultSize(SuggestedMinimumHeight, heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            _measuredWidth = measuredWidth;
            _measuredHeight = measuredHeight;
        }

        internal void SetMeasured(int measuredWidth, int measuredHeight) => SetMeasuredDimension(measuredWidth, measuredHeight);

        public static int GetDefaultSize(int size, int measureSpec)
        {
            switch (MeasureSpec.GetMode(measureSpec))
            {
                case MeasureSpecMode.Unspecified: return size;
                default: return MeasureSpec.GetSize(measureSpec);
            }
        }

        public static int ResolveSize(int size, int measureSpec)
        {
            var specSize = MeasureSpec.GetSize(measureSpec);
            switch (MeasureSpec.GetMode(measureSpec))
            {
                case MeasureSpecMode.AtMost: return Math.Min(size, specSize);
                case MeasureSpecMode.Exactly: return specSize;
                default: return size;
            }
        }

        public void Layout(int l, int t, int r, int b)
        {
            var oldLeft = _left;
            var oldTop = _top;
            var oldRight = _right;
            var oldBottom = _bottom;
            var changed = l != _left || t != _top || r != _right || b != _bottom;
            _left = l;
            _top = t;
            _right = r;
            _bottom = b;
            if (changed && (r - l != oldRight - oldLeft || b - t != oldBottom - oldTop))
                OnSizeChanged(r - l, b - t, oldRight - oldLeft, oldBottom - oldTop);
            // OnLayout runs on every call here; Android runs it only when the bounds changed or a
            // layout was requested.
            OnLayout(changed, l, t, r, b);
            if (changed)
                LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, oldLeft, oldTop, oldRight, oldBottom));
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        public virtual void RequestLayout()
        {
            var window = Window;
            if (window != null && IsAttachedToWindow)
                window.ScheduleTraversal();
        }

        public void Invalidate()
        {
        }

        /// <summary>
        /// This does nothing here; Android recomputes the drawable state and hands it to the view's
        /// drawables.
        /// </summary>
        public void RefreshDrawableState()
        {
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        // Moves the view to the front of its parent's children.
        public void BringToFront() => (Parent as ViewGroup)?.BringChildToFront(this);

        public void ScrollTo(int x, int y)
        {
            // Only the offsets change here; Android also calls onScrollChanged and redraws when
            // they differ.
            ScrollX = x;
            ScrollY = y;
        }

        // --- padding and background ---

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
            RequestLayout();
        }

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Drawable.FromResource(resid);

        public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;

        // --- animation and posting ---

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.Run();
        }

        // --- layout attributes ---

        private void ApplyAttributes(IAttributeSet attrs)
        {
            InflatedAttributes = attrs;
            const string android = XmlAttributeSet.AndroidNamespace;
            var id = attrs.GetAttributeValue(android, "id");
            if (id != null)
                Id = ResourceTable.ResolveReference(id);
            switch (attrs.GetAttributeValue(android, "visibility"))
            {
                case "invisible": _visibility = ViewStates.Invisible; break;
                case "gone": _visibility = ViewStates.Gone; break;
            }
            var enabled = attrs.GetAttributeValue(android, "enabled");
            if (enabled != null)
                _enabled = Resources.ResolveBool(enabled);
            var clickable = attrs.GetAttributeValue(android, "clickable");
            if (clickable != null)
                Clickable = Resources.ResolveBool(clickable);
            var focusable = attrs.GetAttributeValue(android, "focusable");
            if (focusable != null)
                Focusable = Resources.ResolveBool(focusable);
            var focusableInTouchMode = attrs.GetAttributeValue(android, "focusableInTouchMode");
            if (focusableInTouchMode != null)
                FocusableInTouchMode = Resources.ResolveBool(focusableInTouchMode);
            var tag = attrs.GetAttributeValue(android, "tag");
            if (tag != null)
                Tag = Resources.ResolveText(tag);
            ContentDescription = Resources.ResolveText(attrs.GetAttributeValue(android, "contentDescription"));
            var background = attrs.GetAttributeValue(android, "background");
            if (background != null)
                Background = background.StartsWith("#") ? new ColorDrawable(Color.ParseColor(background)) : Drawable.FromResource(ResourceTable.ResolveReference(background));
            var padding = attrs.GetAttributeValue(android, "padding");
            var all = padding == null ? 0 : Dimension(padding);
            // A side's own attribute wins over android:padding here; in Android, android:padding
            // overrides every single-side attribute, and paddingHorizontal or paddingVertical
            // override the single sides.
            PaddingLeft = DimensionOr(attrs.GetAttributeValue(android, "paddingLeft") ?? attrs.GetAttributeValue(android, "paddingStart") ?? attrs.GetAttributeValue(android, "paddingHorizontal"), all);
            PaddingRight = DimensionOr(attrs.GetAttributeValue(android, "paddingRight") ?? attrs.GetAttributeValue(android, "paddingEnd") ?? attrs.GetAttributeValue(android, "paddingHorizontal"), all);
            PaddingTop = DimensionOr(attrs.GetAttributeValue(android, "paddingTop") ?? attrs.GetAttributeValue(android, "paddingVertical"), all);
            PaddingBottom = DimensionOr(attrs.GetAttributeValue(android, "paddingBottom") ?? attrs.GetAttributeValue(android, "paddingVertical"), all);
            var minHeight = attrs.GetAttributeValue(android, "minHeight");
            if (minHeight != null)
                MinimumHeight = Dimension(minHeight);
            var minWidth = attrs.GetAttributeValue(android, "minWidth");
            if (minWidth != null)
                MinimumWidth = Dimension(minWidth);
        }

        internal int Dimension(string text) => (int)Math.Round(Resources.ParseDimension(text, Resources.DisplayMetrics));

        private int DimensionOr(string text, int fallback) => text == null ? fallback : Dimension(text);

        public override string ToString()
        {
            var name = Id == -1 ? null : ResourceTable.NameOf(Id);
            return GetType().Name + (name == null ? "" : "#" + name);
        }

        // --- nested types ---

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool handled, bool hasFocus)
            {
                Handled = handled;
                HasFocus = hasFocus;
            }

            public bool Handled { get; set; }

            public bool HasFocus { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
                OldLeft = oldLeft;
                OldTop = oldTop;
                OldRight = oldRight;
                OldBottom = oldBottom;
            }

            public int Left { get; }

            public int Top { get; }

            public int Right { get; }

            public int Bottom { get; }

            public int OldLeft { get; }

            public int OldTop { get; }

            public int OldRight { get; }

            public int OldBottom { get; }
        }

        public static class MeasureSpec
        {
            private const int ModeMask = unchecked((int)0xC0000000);

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);
        }
    }
}
