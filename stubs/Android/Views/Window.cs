// Stand-in for android.view.Window (and the window manager): the top-level box of an activity or dialog. It holds the
// decor view with the content frame (android.R.id.content), the focused view, the window attributes, and runs the
// plain measure/layout pass of its tree on the UI thread after the tree changes.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace Android.Views
{
    [Flags]
    public enum SoftInput
    {
        StateHidden = 2,
        StateAlwaysHidden = 3,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 0x2,
        NotTouchModal = 0x20,
    }

    public enum WindowFeatures
    {
        NoTitle = 1,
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

        public void GetMetrics(Android.Util.DisplayMetrics outMetrics) => outMetrics.SetTo(Android.Content.Res.Resources.App.DisplayMetrics);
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

        internal IBinder Token { get; } = new Binder();

        public View CurrentFocus => FocusedView;

        internal View FocusedView { get; private set; }

        public WindowManagerLayoutParams Attributes
        {
            get => _attributes;
            set => _attributes.CopyFrom(value);
        }

        public Drawable BackgroundDrawable { get; private set; }

        /// <summary>
        /// Every feature is reported as granted and nothing changes, so NoTitle has no effect;
        /// Android returns whether the feature is supported and throws AndroidRuntimeException when
        /// called after content is added.
        /// </summary>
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

        public View FindViewById(int id) => _decor.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => _decor.FindViewById<T>(id);

        /// <summary>
        /// The drawable is only stored; unlike Android, which makes it the decor view's background,
        /// nothing draws it.
        /// </summary>
        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        /// <summary>
        /// Only the attribute is set; Android also notifies the window of the changed attributes,
        /// and no layout pass here reads the gravity.
        /// </summary>
        public void SetGravity(GravityFlags gravity) => _attributes.Gravity = gravity;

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

        // Measures and lays out the tree in the screen's box (or the window's own size).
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
            _traversalScheduled = false;
        }

        private static int Spec(int size, int screen)
        {
            if (size >= 0)
                return View.MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.Exactly);
            return View.MeasureSpec.MakeMeasureSpec(screen, size == ViewGroup.LayoutParams.MatchParent ? MeasureSpecMode.Exactly : MeasureSpecMode.AtMost);
        }
    }
}
