/*
 * Reserves a 1dp gap below each item through GetItemOffsets, then paints a white rectangle into
 * that gap in OnDraw. Drawing runs on each pass of the list, over its visible children.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;

namespace ZentaNo.Droid.Controls
{
    /// <summary>
    /// A white line of 1dp between the items of a list.
    /// </summary>
    public class WhiteItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _dividerHeight;
        private readonly Paint _paint = new Paint { Color = Color.White };

        public WhiteItemDecoration(Context context)
        {
            // 1dp is turned into whole pixels by truncation. At a density of 2.625 it becomes 2
            // px, and at 0.75 it becomes 0 px.
            _dividerHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, context.Resources.DisplayMetrics);
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // Every item gets the gap, including the last one.
            outRect.Set(0, 0, 0, _dividerHeight);
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            // The last child on screen is skipped, so its gap stays unpainted.
            for (int i = 0; i < parent.ChildCount - 1; i++)
            {
                var child = parent.GetChildAt(i);
                c.DrawRect(parent.PaddingLeft, child.Bottom, parent.Width - parent.PaddingRight, child.Bottom + _dividerHeight, _paint);
            }
        }
    }
}
