// Stand-in for android.view.GestureDetector: turns the touch events it is given into gestures for its listener
// (down, single tap on up, scroll on move with the distance since the last event).
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public class GestureDetector : Java.Lang.Object
    {
        private readonly IOnGestureListener _listener;
        private MotionEvent _down;
        private MotionEvent _last;

        public GestureDetector(Context context, IOnGestureListener listener)
        {
            _listener = listener;
        }

        public bool OnTouchEvent(MotionEvent ev)
        {
            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    _down = _last = ev;
                    return _listener.OnDown(ev);
                case MotionEventActions.Move:
                    if (_down == null)
                        return false;
                    // Every move scrolls here, from the first one on, and any move rules out the
                    // tap; Android waits until the finger passes the touch slop.
                    var handled = _listener.OnScroll(_down, ev, _last.GetX() - ev.GetX(), _last.GetY() - ev.GetY());
                    _last = ev;
                    return handled;
                case MotionEventActions.Up:
                    var tapped = _down != null && _last == _down && _listener.OnSingleTapUp(ev);
                    _down = _last = null;
                    return tapped;
                default:
                    return false;
            }
        }

        public interface IOnGestureListener : IJavaObject
        {
            bool OnDown(MotionEvent e);

            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);

            bool OnSingleTapUp(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;

            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;

            public virtual bool OnSingleTapUp(MotionEvent e) => false;
        }
    }
}
