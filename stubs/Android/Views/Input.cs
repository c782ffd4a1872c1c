// Stand-in for android.view input types: motion (touch) events and their actions, focus directions and sound effects.

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
    }

    public enum FocusSearchDirection
    {
        Down = 130,
    }

    public enum SoundEffects
    {
        Click = 0,
    }

    public class MotionEvent : Java.Lang.Object
    {
        private readonly float _x;
        private readonly float _y;

        private MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            _x = x;
            _y = y;
        }

        // A touch event at (x, y) in the view's coordinates.
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent(action, x, y);

        public MotionEventActions Action { get; }

        public float RawX => _x;

        public float GetX() => _x;

        public float GetY() => _y;
    }
}
