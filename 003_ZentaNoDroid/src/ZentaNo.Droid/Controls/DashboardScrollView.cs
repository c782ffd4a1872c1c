/*
 * A vertical scroll view with its fading edge turned off. It takes over a touch sequence only when
 * the base ScrollView would intercept and the gesture detector sees a scroll that is mostly
 * vertical. Horizontal drags stay with the child views.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace ZentaNo.Droid.Controls
{
    public class DashboardScrollView : ScrollView
    {
        GestureDetector _gestureDetector;

        public DashboardScrollView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            _gestureDetector = new GestureDetector(context, new YScrollDetector());
            SetFadingEdgeLength(0);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return base.OnInterceptTouchEvent(ev) && _gestureDetector.OnTouchEvent(ev);
        }
    }

    class YScrollDetector : GestureDetector.SimpleOnGestureListener
    {
        public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            // Vertical wins only when strictly larger. For example, dx=10 and dy=30 gives true,
            // and equal values give false.
            return Math.Abs(distanceY) > Math.Abs(distanceX);
        }
    }
}
