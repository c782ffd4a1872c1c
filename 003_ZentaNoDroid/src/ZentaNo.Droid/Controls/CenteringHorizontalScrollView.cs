/*
 * A horizontal scroller that pads its content so an item can sit in the middle of the screen and
 * snaps to an active item when a touch ends. On the first layout it centres on the middle child.
 * On later layouts it scrolls back to `ActiveItem`. The touch handler records the finger's X on
 * Down and compares it on Up to step `ActiveItem` by at most one. Every assignment to `ActiveItem`
 * notifies the registered listener. Only the (Context, IAttributeSet) constructor reads the screen
 * width and registers the touch listener.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidOS = Android;

namespace ZentaNo.Droid.Controls
{
    public class CenteringHorizontalScrollView : HorizontalScrollView, View.IOnTouchListener
    {
        Context context;
        bool start;
        /// <summary>
        /// False until the first layout has centred the content. After that, each layout re-scrolls
        /// to the active item instead.
        /// </summary>
        bool centered;
        View childOfScrollView;
        int screenWidth;
        /// <summary>
        /// Raw screen X of the last Down event, despite its name. It is compared against the Up
        /// position to measure the drag.
        /// </summary>
        int prevScrollX;
        int activeItem;
        /// <summary>
        /// Set in `AddLeftRightPadding` on each layout. `CenterScrollViewChild`,
        /// `ScrollToActiveItem` and `OnTouch` read it.
        /// </summary>
        ViewGroup viewGroupParent;
        IOnCurrentItemChangedListener currentItemChangedListener;

        public void SetOnCurrentItemChangedListener(IOnCurrentItemChangedListener listener)
        {
            currentItemChangedListener = listener;
        }

        public CenteringHorizontalScrollView(Context context)
            : base(context)
        {
        }

        public CenteringHorizontalScrollView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            this.context = context;
            this.SetOnTouchListener(this);

            // Screen width in pixels. It is the basis for both the side padding and the scroll
            // targets.
            IWindowManager display = context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            AndroidOS.Views.Display size = display.DefaultDisplay;
            DisplayMetrics metrics = new DisplayMetrics();
            size.GetMetrics(metrics);

            screenWidth = metrics.WidthPixels;
        }

        public CenteringHorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CenteringHorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CenteringHorizontalScrollView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ActiveItem
        {
            get
            {
                return activeItem;
            }
            // Notifies the listener on every assignment, even when the index does not change.
            set
            {
                activeItem = value;

                if (null != currentItemChangedListener)
                {
                    currentItemChangedListener.OnCurrentItemChanged(this, activeItem);
                }
            }
        }

        /// <summary>
        /// Padding must be applied before centring, because `CenterScrollViewChild` uses
        /// `viewGroupParent` and the padded child width.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);

            ChildOfScrollView = GetChildAt(0);
            AddLeftRightPadding();
            if (!centered)
            {
                CenterScrollViewChild();
                centered = true;
            }
            else
            {
                ScrollToActiveItem();
            }
        }

        View ChildOfScrollView
        {
            get
            {
                return childOfScrollView;
            }
            set
            {
                childOfScrollView = value;

            }
        }

        public ViewGroup ViewGroupParent
        {
            get
            {
                return viewGroupParent;
            }
        }

        /// <summary>
        /// Scrolls to the middle of the content. For a 3000 px child on a 1080 px screen, X is
        /// (3000-1080)/2 = 960. With 3 items, `ActiveItem` becomes 3/2 = 1.
        /// </summary>
        private void CenterScrollViewChild()
        {
            int activeItemX = (TotalWidthOfChild - screenWidth) / 2;
            ActiveItem = viewGroupParent.ChildCount / 2;

            base.SmoothScrollTo(activeItemX, 0);
        }

        /// <summary>
        /// Pads both sides by half the screen width minus the first item's width, so an item of
        /// that width can be centred at either end. For example, a 1080 px screen and 360 px item
        /// give 360 px on each side.
        /// </summary>
        private void AddLeftRightPadding()
        {
            try
            {
                viewGroupParent = (ViewGroup)ChildOfScrollView;
                View leftChild = viewGroupParent.GetChildAt(0);
                View rightChild = viewGroupParent.GetChildAt(viewGroupParent.ChildCount - 1);

                viewGroupParent.SetPadding((screenWidth - leftChild.Width) / 2, 0, (screenWidth - leftChild.Width) / 2, 0);
            }
            catch (System.InvalidCastException)
            {
                // Reached when the direct child is not a ViewGroup. That child is padded by half
                // the space its own width leaves on screen.
                ChildOfScrollView.SetPadding((screenWidth - ChildOfScrollView.Width) / 2, 0, (screenWidth - ChildOfScrollView.Width) / 2, 0);
            }
        }

        private void ZoomInOnChild(View view)
        {
        }

        private void LockToChild()
        {
            int[] selectedDateLocationOnScreen = new int[2];

            viewGroupParent.GetChildAt(ActiveItem).GetLocationOnScreen(selectedDateLocationOnScreen);
        }

        private int TotalWidthOfChild
        {
            get
            {
                // Returns 0 when there is no child yet. The width includes the padding added in
                // `AddLeftRightPadding`.
                if (null != ChildOfScrollView)
                {
                    int totalWidthOfChild = ChildOfScrollView.Width;

                    return totalWidthOfChild;
                }

                return 0;
            }
        }

        /// <summary>
        /// Only indexes 0 to 2 move the view: to the left edge, to the centre, or to the right end.
        /// With 3000 px content on a 1080 px screen these are 0, 960 and 1920. Any other index
        /// leaves the scroll position as it is.
        /// </summary>
        private void ScrollToActiveItem()
        {
            switch (ActiveItem)
            {
                case 0:
                    base.SmoothScrollTo(0, 0);
                    break;
                case 1:
                    base.SmoothScrollTo((TotalWidthOfChild - screenWidth) / 2, 0);
                    break;
                case 2:
                    base.SmoothScrollTo(TotalWidthOfChild - screenWidth, 0);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true only for Up. As an OnTouchListener, this consumes the release so the view's
        /// own touch handling does not act on it after the snap.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {

            // Store the raw X coordinate of the event
            int touchX = (int)e.RawX;
            bool handledTouchUp = false;

            switch (e.Action)
            {
                case MotionEventActions.Move:
                    if (start)
                    {
                        start = false;
                    }
                    break;
                case MotionEventActions.Up:
                    // Lock to the active item
                    int scrollAmount = prevScrollX - touchX;

                    // A drag must reach a third of the current item's width to change items. For a
                    // 360 px item that is 120 px. The index stays between 0 and ChildCount-1.
                    if (ActiveItem < viewGroupParent.ChildCount - 1 && scrollAmount > 0 &&
                            scrollAmount >= viewGroupParent.GetChildAt(ActiveItem).Width / 3)
                    {
                        ActiveItem++;
                    }
                    else if (ActiveItem > 0 && scrollAmount < 0 &&
                            -1 * scrollAmount >= viewGroupParent.GetChildAt(ActiveItem).Width / 3)
                    {
                        ActiveItem--;
                    }

                    ScrollToActiveItem();

                    handledTouchUp = true;
                    break;
                case MotionEventActions.Down:
                    prevScrollX = touchX;
                    break;
                case MotionEventActions.Cancel:
                    break;
                default:
                    break;
            }
            return handledTouchUp;
        }
    }

    /// <summary>
    /// Receives the scroll view and the new active index after every assignment to `ActiveItem`.
    /// </summary>
    public interface IOnCurrentItemChangedListener
    {
        void OnCurrentItemChanged(View view, int currentItem);
    }
}
