// Stand-in for android.view.View: a node of the view tree with an id, visibility, enabled and focus state, a tag,
// layout parameters, padding, a background, and the click / long-click / touch / focus events. It draws nothing; a
// plain measure and layout pass (see ViewRoot) gives it a size.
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
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
        ViewStart = 5,
        ViewEnd = 6,
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 0x40000000,
        AtMost = unchecked((int)0x80000000),
    }

    public enum OverScrollMode
    {
        Always = 0,
        IfContentScrolls = 1,
        Never = 2,
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 0x20000,
        AfterDescendants = 0x40000,
        BlockDescendants = 0x60000,
    }

    public enum ImportantForAccessibility
    {
        Auto = 0,
        Yes = 1,
        No = 2,
        NoHideDescendants = 4,
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }

        void RequestLayout();

        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public class View : Java.Lang.Object
    {
        private static readonly Dictionary<string, int> _noIds = new Dictionary<string, int>();

        private readonly Context _context;
        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private IOnClickListener _onClickListener;
        private IOnLongClickListener _onLongClickListener;
        private IOnTouchListener _onTouchListener;
        private IOnFocusChangeListener _onFocusChangeListener;
        private Dictionary<int, Java.Lang.Object> _keyedTags;
        private ViewGroup.LayoutParams _layoutParams;
        private int _left, _top, _right, _bottom;
        private int _measuredWidth, _measuredHeight;
        private ViewTreeObserver _observer;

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

        public bool LongClickable { get; set; }

        public virtual bool Selected { get; set; }

        public virtual bool Activated { get; set; }

        public virtual bool Pressed { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public bool SoundEffectsEnabled { get; set; } = true;

        public bool HapticFeedbackEnabled { get; set; } = true;

        public bool NestedScrollingEnabled { get; set; }

        public float Alpha { get; set; } = 1f;

        public float Rotation { get; set; }

        public float ScaleX { get; set; } = 1f;

        public float ScaleY { get; set; } = 1f;

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public float Elevation { get; set; }

        public float PivotX { get; set; }

        public float PivotY { get; set; }

        public int ScrollX { get; private set; }

        public int ScrollY { get; private set; }

        public OverScrollMode OverScrollMode { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public ImportantForAccessibility ImportantForAccessibility { get; set; }

        public int SystemUiVisibility { get; set; }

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

        public IBinder ApplicationWindowToken => WindowToken;

        public Handler Handler => new Handler(Looper.MainLooper);

        public ViewTreeObserver ViewTreeObserver => _observer ?? (_observer = new ViewTreeObserver());

        internal ViewTreeObserver ViewTreeObserverIfAny => _observer;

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

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public event EventHandler<KeyEventArgs> KeyPress;

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public event EventHandler ViewAttachedToWindow;

        public event EventHandler ViewDetachedFromWindow;

        public void SetOnClickListener(IOnClickListener listener)
        {
            _onClickListener = listener;
            Clickable = true;
        }

        public void SetOnLongClickListener(IOnLongClickListener listener)
        {
            _onLongClickListener = listener;
            LongClickable = true;
        }

        public void SetOnTouchListener(IOnTouchListener listener) => _onTouchListener = listener;

        public IOnFocusChangeListener OnFocusChangeListener
        {
            get => _onFocusChangeListener;
            set => _onFocusChangeListener = value;
        }

        public void SetOnFocusChangeListener(IOnFocusChangeListener listener) => _onFocusChangeListener = listener;

        public bool HasOnClickListeners => _onClickListener != null || Click != null;

        // A click as the user's tap makes it: runs the click listener and the Click handlers.
        public virtual bool PerformClick()
        {
            var handled = false;
            if (_onClickListener != null)
            {
                _onClickListener.OnClick(this);
                handled = true;
            }
            var click = Click;
            if (click != null)
            {
                click(this, EventArgs.Empty);
                handled = true;
            }
            return handled;
        }

        public virtual bool CallOnClick() => PerformClick();

        public virtual bool PerformLongClick()
        {
            var handled = _onLongClickListener?.OnLongClick(this) ?? false;
            var longClick = LongClick;
            if (longClick != null)
            {
                var args = new LongClickEventArgs(true);
                longClick(this, args);
                handled |= args.Handled;
            }
            return handled;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (_onTouchListener != null && Enabled && _onTouchListener.OnTouch(this, e))
                return true;
            var touch = Touch;
            if (touch != null)
            {
                var args = new TouchEventArgs(true, e);
                touch(this, args);
                if (args.Handled)
                    return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled)
                return Clickable;
            if (e.Action == MotionEventActions.Up && (Clickable || HasOnClickListeners))
            {
                PerformClick();
                return true;
            }
            return Clickable || HasOnClickListeners;
        }

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            var keyPress = KeyPress;
            if (keyPress != null)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                keyPress(this, args);
                if (args.Handled)
                    return true;
            }
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;

        // --- focus ---

        public bool IsFocused => Window != null ? Window.FocusedView == this : _unattachedFocus;

        private bool _unattachedFocus;

        public virtual bool HasFocus => IsFocused;

        public View FindFocus() => IsFocused ? this : null;

        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);

        public bool RequestFocus(FocusSearchDirection direction)
        {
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
            _onFocusChangeListener?.OnFocusChange(this, focused);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true, focused));
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
        }

        // --- tree ---

        public View FindViewById(int id) => FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => id != -1 && Id == id ? this : null;

        public View FindViewWithTag(Java.Lang.Object tag) => FindViewWithTagTraversal(tag);

        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => tag != null && tag.Equals(Tag) ? this : null;

        public Java.Lang.Object GetTag(int key) => _keyedTags != null && _keyedTags.TryGetValue(key, out var value) ? value : null;

        public void SetTag(int key, Java.Lang.Object tag)
        {
            if (_keyedTags == null)
                _keyedTags = new Dictionary<int, Java.Lang.Object>();
            _keyedTags[key] = tag;
        }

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

        public virtual void OnWindowFocusChanged(bool hasWindowFocus)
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

        protected int SuggestedMinimumWidth => MinimumWidth;

        protected int SuggestedMinimumHeight => MinimumHeight;

        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;

        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;

        public float GetX() => _left + TranslationX;

        public float GetY() => _top + TranslationY;

        public void SetX(float x) => TranslationX = x - _left;

        public void SetY(float y) => TranslationY = y - _top;

        public float X
        {
            get => GetX();
            set => SetX(value);
        }

        public float Y
        {
            get => GetY();
            set => SetY(value);
        }

        public void GetLocationInWindow(int[] location)
        {
            float x = 0, y = 0;
            View view = this;
            while (view != null)
            {
                x += view.GetX() - view.ScrollX;
                y += view.GetY() - view.ScrollY;
                view = view.Parent as View;
            }
            location[0] = (int)(x + ScrollX);
            location[1] = (int)(y + ScrollY);
        }

        public void GetLocationOnScreen(int[] location) => GetLocationInWindow(location);

        public bool GetGlobalVisibleRect(Rect r)
        {
            var location = new int[2];
            GetLocationInWindow(location);
            r.Set(location[0], location[1], location[0] + Width, location[1] + Height);
            return IsShown;
        }

        public void GetHitRect(Rect outRect) => outRect.Set(_left, _top, _right, _bottom);

        public void GetDrawingRect(Rect outRect) => outRect.Set(ScrollX, ScrollY, ScrollX + Width, ScrollY + Height);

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

        public void ForceLayout()
        {
        }

        public void Invalidate()
        {
        }

        public void PostInvalidate()
        {
        }

        public void RefreshDrawableState()
        {
        }

        public virtual void Draw(Canvas canvas) => OnDraw(canvas);

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        protected virtual void DispatchDraw(Canvas canvas)
        {
        }

        // Moves the view to the front of its parent's children.
        public void BringToFront() => (Parent as ViewGroup)?.BringChildToFront(this);

        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public void ScrollBy(int x, int y) => ScrollTo(ScrollX + x, ScrollY + y);

        // --- padding and background ---

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public int PaddingStart => PaddingLeft;

        public int PaddingEnd => PaddingRight;

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
            RequestLayout();
        }

        public void SetPaddingRelative(int start, int top, int end, int bottom) => SetPadding(start, top, end, bottom);

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Drawable.FromResource(resid);

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public ColorStateList BackgroundTintList { get; set; }

        public void SetLayerType(LayerType layerType, Paint paint) => LayerType = layerType;

        // --- animation and posting ---

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.Run();
        }

        public void ClearAnimation() => Animation = null;

        public bool Post(Action action)
        {
            Looper.MainLooper.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.MainLooper.Post(action, delayMillis);
            return true;
        }

        public bool RemoveCallbacks(Action action)
        {
            Looper.MainLooper.RemoveAll(action);
            return true;
        }

        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant) => true;

        public void PlaySoundEffect(SoundEffects soundConstant)
        {
        }

        public void SendAccessibilityEvent(int eventType)
        {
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

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public interface IOnKeyListener : IJavaObject
        {
            bool OnKey(View v, Keycode keyCode, KeyEvent e);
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

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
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

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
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
