/*
 * Extends ProgressBar with a bubble and text label drawn over the filled part of the bar. The
 * bubble and label are not children of the bar. On every OnLayout call, the bar detaches both from
 * the view three parents up, adds them back there, and lets LayoutLabel position them within the
 * bar's narrowed bounds. FixedProgress keeps the caller's unscaled percentage, while each layout
 * overwrites Progress with a reduced value so the bubble fits above the fill.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using System.Linq;
using ZentaNo.Droid.Helpers;

namespace ZentaNo.Droid.Controls
{
    public class ProgressBarWithBlip : ProgressBar
    {
        /// <summary>
        /// Built in CreateLabel but only attached during OnLayout; BlipDateBars swaps its
        /// background for the current month.
        /// </summary>
        private LinearLayout _bubbleLayout;
        private PrirodexTextView _labelTextView;
        private int _primaryTextColor;
        /// <summary>
        /// Unscaled percentage kept apart from Progress, so each layout rescales from the original
        /// value instead of compounding the reduction.
        /// </summary>
        private int _fixedProgress;

        public ProgressBarWithBlip(Context context)
            : base(context)
        {
            Init();
        }

        public ProgressBarWithBlip(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init();
        }

        public ProgressBarWithBlip(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public ProgressBarWithBlip(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected ProgressBarWithBlip(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Init();
        }

        private void Init()
        {
            // Set before CreateLabel runs, because CreateLabel reads it.
            _primaryTextColor = Resource.Color.text_dark_blue_new;
            this.ProgressDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.new_usage_chart_progress);
            CreateLabel();
            Indeterminate = false;
        }

        public int FixedProgress
        {
            get { return _fixedProgress; }
            // Progress takes the raw value at once and is replaced by a scaled value on the next
            // layout.
            set { _fixedProgress = value; Progress = value; }
        }

        private void CreateLabel()
        {
            _labelTextView = TextViewFactory.CreatePrirodexTextView(Context, "N/A", _primaryTextColor, TextViewFactory.FontType.Bold, ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, GravityFlags.Center);
            _labelTextView.TextAlignment = TextAlignment.Center;
            _labelTextView.Gravity = GravityFlags.Center;
            _bubbleLayout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                {
                    Gravity = GravityFlags.Center
                },
                Background = ContextCompat.GetDrawable(Context, Resource.Drawable.blip_circle)
            };
            _bubbleLayout.SetGravity(GravityFlags.Center);
        }

        /// <summary>
        /// Shrinks the percentage by the share of height left after reserving blipWidth for the
        /// bubble. Height 200 and blipWidth 40 give a factor of 0.8, so 50 becomes 40 and 100
        /// becomes 80.
        /// </summary>
        private int ScaleProgressToAccomodateBlip(int percentage, int blipWidth)
        {
            int blipHeight = Height - blipWidth;
            float f = (float)blipHeight / (float)Height;

            return (int)(percentage * f);
        }

        private void LayoutLabel(int left, int top, int right, int bottom)
        {
            int w = right - left;

            // When h equals Height, this scaling keeps the bubble inside the bar: at 100 percent,
            // 80 percent of 200 is 160 filled, leaving exactly 40 above for a 40-wide bubble.
            Progress = ScaleProgressToAccomodateBlip(FixedProgress, w);

            int h = bottom - top;
            // emptyHeight is the Progress share of h and filledHeight is the remainder; the
            // bubble's bottom edge sits at bottom - emptyHeight.
            int emptyHeight = (int)((Progress * h / 100.0));
            int filledHeight = (int)(((100 - Progress) * h) / 100.0);

            _labelTextView.Measure(right - left, right - left);
            _bubbleLayout.Measure(right - left, right - left);

            _bubbleLayout.Left = left;
            // The bubble is w tall and its bottom meets the fill level. With top 0, bottom 200, w
            // 40 and Progress 40, emptyHeight is 80 and filledHeight 120, so the bubble spans 80
            // to 120.
            _bubbleLayout.Top = top + filledHeight - w;
            _bubbleLayout.Bottom = bottom - emptyHeight;
            _bubbleLayout.Right = right;

            int labelHeight = _labelTextView.MeasuredHeight;
            int labelWidth = _labelTextView.MeasuredWidth;
            int rangeIndicatorHeight = _bubbleLayout.Bottom - _bubbleLayout.Top;
            int rangeIndicatorWidth = _bubbleLayout.Right - _bubbleLayout.Left;

            // Centers the label inside the bubble on both axes.
            _labelTextView.Left = _bubbleLayout.Left + ((rangeIndicatorWidth - labelWidth) / 2);
            _labelTextView.Top = _bubbleLayout.Top + ((rangeIndicatorHeight - labelHeight) / 2);
            _labelTextView.Bottom = _bubbleLayout.Bottom - ((rangeIndicatorHeight - labelHeight) / 2);
            _labelTextView.Right = _bubbleLayout.Right - ((rangeIndicatorWidth - labelWidth) / 2);
        }

        protected override void OnLayout(bool changed, int left, int top, int right,
    int bottom)
        {
            int width = right - left;
            // Trims the same amount from each side; width 100 gives (int)((100 - 84.75) / 2) = 7,
            // which becomes 21 on phones.
            int indendtation = (int)((width - (width * 0.847457627118644)) / 2);

            if (!Context.Resources.GetBoolean(Resource.Boolean.isTablet))
                //This is a secret, note the padding will be 5% less then what it is supposed to be
                //This is due the inconsistency of smoothbar between devices
                //On a Samsung S4 the smoothbar only shows 15 bar (starting from left) out of 18
                //This is to compensate that
                indendtation *= 3;

            left += indendtation;
            right -= indendtation;

            // Both views are re-added on every layout, so they are detached first, because adding
            // a view that still has a parent throws.
            if (_bubbleLayout.Parent != null)
                ((ViewGroup)Parent.Parent.Parent).RemoveView(_bubbleLayout);

            if (_labelTextView.Parent != null)
                ((ViewGroup)Parent.Parent.Parent).RemoveView(_labelTextView);

            ((ViewGroup)Parent.Parent.Parent).AddView(_bubbleLayout);
            ((ViewGroup)Parent.Parent.Parent).AddView(_labelTextView);

            // if you don't do this, your range indicator will default to 'match-parent' with the 
            // width of your smooth bar.
            LayoutLabel(left, top, right, bottom);

            // The base layout receives the narrowed left and right bounds.
            base.OnLayout(changed, left, top, right, bottom);
        }

        /// <summary>
        /// Read only when CreateLabel runs during Init, so setting it later does not recolor the
        /// existing label.
        /// </summary>
        public int PrimaryTextColor
        {
            get { return _primaryTextColor; }
            set { _primaryTextColor = value; }
        }

        public PrirodexTextView LabelTextView
        {
            get { return _labelTextView; }
            set { _labelTextView = value; }
        }

        public LinearLayout BubbleLayout
        {
            get { return _bubbleLayout; }
            set { _bubbleLayout = value; }
        }
    }
}
