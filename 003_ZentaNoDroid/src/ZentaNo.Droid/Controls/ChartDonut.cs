using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace ZentaNo.Droid.Controls
{
    /// <summary>
    /// Donut chart of a usage: a ring with the used amount and its unit in the middle. The title names the usage
    /// (for example Data) and is shown by the screen above the chart.
    /// </summary>
    [Register("zentano.droid.controls.ChartDonut")]
    public class ChartDonut : View
    {
        private const float RingWidthDp = 12f;

        private readonly Paint _ringPaint = new Paint(PaintFlags.AntiAlias);
        private readonly Paint _textPaint = new Paint(PaintFlags.AntiAlias);

        private double _usedAmount;
        private string _unitAmount;
        private string _title;

        protected ChartDonut(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ChartDonut(Context context) : this(context, null)
        {
        }

        public ChartDonut(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ChartDonut(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            _ringPaint.SetStyle(Paint.Style.Stroke);
            _ringPaint.StrokeWidth = TypedValue.ApplyDimension(ComplexUnitType.Dip, RingWidthDp, Resources.DisplayMetrics);
            _ringPaint.Color = Color.White;
            _textPaint.Color = Color.White;
            _textPaint.TextAlign = Paint.Align.Center;
            _textPaint.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, 20f, Resources.DisplayMetrics);
        }

        /// <summary>
        /// Amount used, in the unit of UnitAmount.
        /// </summary>
        public double UsedAmount
        {
            get { return _usedAmount; }
            set { _usedAmount = value; Invalidate(); }
        }

        /// <summary>
        /// Unit of the amount, for example GB, MB, Minutes.
        /// </summary>
        public string UnitAmount
        {
            get { return _unitAmount; }
            set { _unitAmount = value; Invalidate(); }
        }

        /// <summary>
        /// Name of the usage, for example Data, SMS, Voice.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; Invalidate(); }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var inset = _ringPaint.StrokeWidth / 2;
            var size = Math.Min(Width, Height);
            var left = (Width - size) / 2f + inset;
            var top = (Height - size) / 2f + inset;
            canvas.DrawArc(new RectF(left, top, left + size - 2 * inset, top + size - 2 * inset), -90, 360, false, _ringPaint);
            canvas.DrawText($"{UsedAmount} {UnitAmount}".Trim(), Width / 2f, Height / 2f + _textPaint.TextSize / 3, _textPaint);
        }
    }
}
