// Stand-in for android.view.Window (and the window manager): the top-level box of an activity or dialog. It holds the
// decor view with the content frame (android.R.id.content), the focused view, the window attributes, and runs the
// plain measure/layout pass of its tree on the UI thread after the tree changes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace Android.Views
{
    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateUnchanged = 1,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustUnspecified = 0,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 0x2,
        NotFocusable = 0x8,
        NotTouchModal = 0x20,
        NotTouchable = 0x10,
        KeepScreenOn = 0x80,
        LayoutNoLimits = 0x200,
        Fullscreen = 0x400,
        ForceNotFullscreen = 0x800,
        Secure = 0x2000,
        TranslucentStatus = 0x4000000,
        TranslucentNavigation = 0x8000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
        ActionBar = 8,
        ActionBarOverlay = 9,
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public WindowManagerFlags Flags { get; set; }

        public GravityFlags Gravity { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public float DimAmount { get; set; }

        public float Alpha { get; set; } = 1f;

        public SoftInput SoftInputMode { get; set; }

        public int WindowAnimations { get; set; }

        public void CopyFrom(WindowManagerLayoutParams o)
        {
            Width = o.Width;
            Height = o.Height;
            Flags = o.Flags;
            Gravity = o.Gravity;
            X = o.X;
            Y = o.Y;
            DimAmount = o.DimAmount;
            Alpha = o.Alpha;
            SoftInputMode = o.SoftInputMode;
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display : Java.Lang.Object
    {
        internal Display()
        {
        }

        public int Width => Android.Content.Res.Resources.App.DisplayMetrics.WidthPixels;

        public int Height => Android.Content.Res.Resources.App.DisplayMetrics.HeightPixels;

        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;

        public void GetMetrics(Android.Util.DisplayMetrics outMetrics) => outMetrics.SetTo(Android.Content.Res.Resources.App.DisplayMetrics);

        public void GetSize(Point outSize)
        {
            outSize.X = Width;
            outSize.Y = Height;
        }
    }

    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3,
    }

    public class Window : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly FrameLayout _decor;
        private readonly FrameLayout _content;
        private WindowManagerLayoutParams _attributes = new WindowManagerLayoutParams();
        private bool _traversalScheduled;

        internal Window(Context context)
        {
            _context = context;
            _decor = new FrameLayout(context) { AttachedWindow = this };
            _decor.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            _content = new FrameLayout(context) { Id = global::Android.Resource.Id.Content };
            _decor.AddView(_content, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public Context Context => _context;

        public View DecorView => _decor;

        internal ViewGroup ContentParent => _content;

        internal IBinder Token { get; } = new Binder();

        public View CurrentFocus => FocusedView;

        internal View FocusedView { get; private set; }

        public WindowManagerLayoutParams Attributes
        {
            get => _attributes;
            set => _attributes.CopyFrom(value);
        }

        public Drawable BackgroundDrawable { get; private set; }

        public Color StatusBarColor { get; set; }

        public Color NavigationBarColor { get; set; }

        public SoftInput SoftInputMode => _attributes.SoftInputMode;

        public bool RequestFeature(WindowFeatures featureId) => true;

        public void SetContentView(int layoutResID)
        {
            _content.RemoveAllViews();
            LayoutInflater.From(_context).Inflate(layoutResID, _content, true);
        }

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            _content.RemoveAllViews();
            _content.AddView(view, @params);
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params) => _content.AddView(view, @params);

        public View FindViewById(int id) => _decor.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => _decor.FindViewById<T>(id);

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = Drawable.FromResource(resId);

        public void SetGravity(GravityFlags gravity) => _attributes.Gravity = gravity;

        public void SetLayout(int width, int height)
        {
            _attributes.Width = width;
            _attributes.Height = height;
        }

        public void SetSoftInputMode(SoftInput mode) => _attributes.SoftInputMode = mode;

        public void AddFlags(WindowManagerFlags flags) => _attributes.Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => _attributes.Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => _attributes.Flags = (_attributes.Flags & ~mask) | (flags & mask);

        public void SetWindowAnimations(int resId) => _attributes.WindowAnimations = resId;

        public void SetStatusBarColor(Color color) => StatusBarColor = color;

        public void SetDimAmount(float amount) => _attributes.DimAmount = amount;

        // --- attachment, focus and the layout pass ---

        public bool IsAttached => _decor.IsAttachedToWindow;

        internal void Attach()
        {
            if (_decor.IsAttachedToWindow)
                return;
            _decor.DispatchAttachedToWindow();
            ScheduleTraversal();
        }

        internal void Detach()
        {
            if (_decor.IsAttachedToWindow)
                _decor.DispatchDetachedFromWindow();
        }

        internal void SetFocus(View view)
        {
            var old = FocusedView;
            if (old == view)
                return;
            FocusedView = view;
            old?.SetFocused(false);
            view?.SetFocused(true);
        }

        internal void ScheduleTraversal()
        {
            if (_traversalScheduled)
                return;
            _traversalScheduled = true;
            Looper.MainLooper.Post(PerformTraversal);
        }

        // Measures and lays out the tree in the screen's box (or the window's own size), then tells global-layout
        // listeners.
        internal void PerformTraversal()
        {
            _traversalScheduled = false;
            if (!_decor.IsAttachedToWindow)
                return;
            var metrics = Android.Content.Res.Resources.App.DisplayMetrics;
            var widthSpec = Spec(_attributes.Width, metrics.WidthPixels);
            var heightSpec = Spec(_attributes.Height, metrics.HeightPixels);
            _decor.Measure(widthSpec, heightSpec);
            _decor.Layout(0, 0, _decor.MeasuredWidth, _decor.MeasuredHeight);
            DispatchGlobalLayout(_decor);
            _traversalScheduled = false;
        }

        private static int Spec(int size, int screen)
        {
            if (size >= 0)
                return View.MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly);
            return View.MeasureSpec.MakeMeasureSpec(screen, size == ViewGroup.LayoutParams.MatchParent ? MeasureSpecMode.Exactly : MeasureSpecMode.AtMost);
        }

        private static void DispatchGlobalLayout(View root)
        {
            var stack = new Stack<View>();
            stack.Push(root);
            var views = new List<View>();
            while (stack.Count > 0)
            {
                var view = stack.Pop();
                views.Add(view);
                foreach (var child in view.ChildViews)
                    stack.Push(child);
            }
            foreach (var view in views)
                view.ViewTreeObserverIfAny?.DispatchGlobalLayout();
        }

    }
}
