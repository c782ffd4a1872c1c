// Stand-in for android.view input types: motion (touch) events, key events and key codes, and the feedback enums.
using System;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        Mask = 255,
    }

    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130,
    }

    public enum FeedbackConstants
    {
        LongPress = 0,
        VirtualKey = 1,
        KeyboardTap = 3,
    }

    public enum SoundEffects
    {
        Click = 0,
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
    }

    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Num0 = 7,
        Num1 = 8,
        Num2 = 9,
        Num3 = 10,
        Num4 = 11,
        Num5 = 12,
        Num6 = 13,
        Num7 = 14,
        Num8 = 15,
        Num9 = 16,
        Tab = 61,
        Space = 62,
        Enter = 66,
        Del = 67,
        Menu = 82,
        Search = 84,
    }

    public class MotionEvent : Java.Lang.Object
    {
        private readonly float _x;
        private readonly float _y;

        private MotionEvent(MotionEventActions action, float x, float y, long downTime, long eventTime)
        {
            Action = action;
            _x = x;
            _y = y;
            DownTime = downTime;
            EventTime = eventTime;
        }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent(action, x, y, downTime, eventTime);
        }

        public MotionEventActions Action { get; }

        public MotionEventActions ActionMasked => Action & MotionEventActions.Mask;

        public long DownTime { get; }

        public long EventTime { get; }

        public float RawX => _x;

        public float RawY => _y;

        public int PointerCount => 1;

        public float GetX() => _x;

        public float GetY() => _y;

        public float GetX(int pointerIndex) => _x;

        public float GetY(int pointerIndex) => _y;

        public void Recycle()
        {
        }
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        internal ViewTreeObserver()
        {
        }

        public bool IsAlive => true;

        public event EventHandler GlobalLayout;

        public event EventHandler<PreDrawEventArgs> PreDraw;

        public event EventHandler ScrollChanged;

        internal void DispatchGlobalLayout() => GlobalLayout?.Invoke(this, EventArgs.Empty);

        internal void DispatchScrollChanged() => ScrollChanged?.Invoke(this, EventArgs.Empty);

        internal bool DispatchPreDraw()
        {
            var preDraw = PreDraw;
            if (preDraw == null)
                return true;
            var args = new PreDrawEventArgs(true);
            preDraw(this, args);
            return args.Handled;
        }

        public class PreDrawEventArgs : EventArgs
        {
            public PreDrawEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

}
