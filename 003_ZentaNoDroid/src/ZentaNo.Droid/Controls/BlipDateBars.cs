/*
 * Draws a monthly usage chart from a UsageHistoryDetailViewModel: a row of bars with month labels
 * underneath. Assigning ItemsSource with at least one month does two things: it computes the
 * largest monthly total, then calls BindData. BindData tears down and rebuilds the whole view tree
 * through CreateAllItems, then sets each bar's percentage, bubble text and current-month styling.
 * The tree is this control, then a RelativeLayout, then a vertical LinearLayout holding the bar
 * row at index 0 and the label row at index 1. OnMeasure, OnLayout and BindData find views by
 * those positions, and bar i and label i both belong to Months[i].
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Content.Res;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform.Droid;
using System.Collections.Generic;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.Droid.Helpers;
using ZentaNo.Models;
using Android.Runtime;
using System.Linq;

namespace ZentaNo.Droid.Controls
{
    /// <summary>
    /// The Register attribute exposes the class to Java under this name, so layout XML can refer to
    /// it.
    /// </summary>
    [Register("zentano.droid.controls.BlipDateBars")]
    public class BlipDateBars : ViewGroup
    {
        private LinearLayout _parentLayout;
        private LinearLayout _barsLayout;
        private LinearLayout _xAxisLabelLayout;
        /// <summary>
        /// Outermost child of this control, and the ancestor three parents above each
        /// ProgressBarWithBlip, which attaches its bubble and label here rather than inside the bar
        /// row.
        /// </summary>
        private RelativeLayout _bubbleLayout;

        /// <summary>
        /// Recreated on every CreateAllItems call, with one bar per entry of Months, in list order.
        /// </summary>
        private List<ProgressBarWithBlip> _progressBars;

        /// <summary>
        /// Null until ItemsSource is assigned; while it is null, the creators add no bars or
        /// labels.
        /// </summary>
        private UsageHistoryDetailViewModel _itemSource;
        /// <summary>
        /// Recreated on every CreateAllItems call, with one label per entry of Months, in the same
        /// order as the bars.
        /// </summary>
        private List<PrirodexTextView> _shortMonthNameTextViews;

        /// <summary>
        /// Holds a color resource id rather than a resolved color value, and is handed as-is to
        /// TextViewFactory.
        /// </summary>
        private int _primaryTextColor;
        private int _orientation;
        /// <summary>
        /// Largest per-month usage total and the divisor in GetPercentage, so the biggest month
        /// reaches 100; it changes only when a non-empty source is assigned.
        /// </summary>
        private double _maxBarValue;

        public BlipDateBars(Context context)
            : this(context, null)
        {
        }

        public BlipDateBars(Context context, IAttributeSet attrs)
            : this(context, attrs, Resource.Attribute.SmoothBarStyle)
        {
        }

        public BlipDateBars(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Resources res = Resources;
            int defaultPrimaryTextColor = ContextCompat.GetColor(context, Resource.Color.pure_white);

            // The device_profile integer serves only as the fallback when the styled attributes
            // supply no bar_orientation.
            int orientation = res.GetInteger(Resource.Integer.device_profile);

            // Retrieve styles attributes
            TypedArray a = context.ObtainStyledAttributes(attrs,
                Resource.Styleable.SmoothBars, defStyle, Resource.Style.Widget_SmoothBars_Default);

            _primaryTextColor = Resource.Color.text_dark_blue_new;
            _orientation = a.GetInt(Resource.Styleable.SmoothBars_bar_orientation, orientation);

            // A TypedArray must be recycled once read, and every value needed is copied out before
            // this point.
            a.Recycle();

            // Passes false because a new ViewGroup has no children yet; with no source, only the
            // empty containers are created.
            CreateAllItems(false);
        }

        /// <summary>
        /// Parent containers must exist before labels and bars, which are added into
        /// _xAxisLabelLayout and _barsLayout. Removing all views drops the previous RelativeLayout,
        /// together with any bubbles the old bars attached there, so GetChildAt(0) then finds the
        /// new tree.
        /// </summary>
        private void CreateAllItems(bool removeAllViews = true)
        {
            if (removeAllViews)
                RemoveAllViews();

            CreateParentItems();
            CreateXAxisLabelItems();
            CreateBarItems();
        }

        private void CreateParentItems()
        {
            //Layout
            _bubbleLayout = new RelativeLayout(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent)
            };

            // Pinning all four sides makes the inner vertical layout cover the whole
            // RelativeLayout, the same area OnLayout later assigns it explicitly.
            RelativeLayout.LayoutParams bubbleParentLayoutParams = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            bubbleParentLayoutParams.AddRule(LayoutRules.AlignParentTop);
            bubbleParentLayoutParams.AddRule(LayoutRules.AlignParentBottom);
            bubbleParentLayoutParams.AddRule(LayoutRules.AlignParentLeft);
            bubbleParentLayoutParams.AddRule(LayoutRules.AlignParentRight);

            _parentLayout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };

            _bubbleLayout.AddView(_parentLayout, bubbleParentLayoutParams);

            // Weight 1 lets the bar row take all the height the label row leaves free; WeightSum 1
            // is the total that the per-bar weights of 1/Count add up to.
            _barsLayout = new LinearLayout(_parentLayout.Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent)
                {
                    Weight = 1
                },
                Background = ContextCompat.GetDrawable(Context, Resource.Drawable.greyline_dashed),
                WeightSum = 1
            };

            _xAxisLabelLayout = new LinearLayout(_parentLayout.Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
            };
            _xAxisLabelLayout.SetGravity(GravityFlags.Center);
            // Padding here is in raw pixels: 15 above and 15 below the label row.
            _xAxisLabelLayout.SetPadding(0, 15, 0, 15);

            // Order matters, because OnMeasure and BindData read the bar row as child 0 and the
            // label row as child 1.
            _parentLayout.AddView(_barsLayout);
            _parentLayout.AddView(_xAxisLabelLayout);

            AddView(_bubbleLayout);
        }

        private void CreateXAxisLabelItems()
        {
            _shortMonthNameTextViews = new List<PrirodexTextView>();
            // With no source, the list stays empty and the label row gets no children.
            if (_itemSource != null)
            {
                foreach (var item in _itemSource.Months)
                {
                    // Each label gets weight 1/Count, the same share each bar gets, so label i
                    // sits under bar i; with 6 months, each weight is about 0.167.
                    _shortMonthNameTextViews.Add(TextViewFactory.CreatePrirodexTextView(_xAxisLabelLayout.Context,
                        GetMonthString(item.MonthNumber), _primaryTextColor, TextViewFactory.FontType.Bold, 0, LayoutParams.WrapContent, GravityFlags.Center,
                      (float)(1.0 / _itemSource.Months.Count)));
                }

                foreach (var item in _shortMonthNameTextViews)
                {
                    _xAxisLabelLayout.AddView(item);
                }
            }
        }

        private void CreateBarItems()
        {
            _progressBars = new List<ProgressBarWithBlip>();
            if (_itemSource != null)
            {
                foreach (var item in _itemSource.Months)
                {
                    // Zero width plus weight 1/Count splits the row evenly, whatever the width of
                    // the bubble text.
                    _progressBars.Add(new ProgressBarWithBlip(_barsLayout.Context, null,
                        16843068)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent)
                        {
                            Weight = 1f / _itemSource.Months.Count
                        }
                    });
                }

                foreach (var item in _progressBars)
                {
                    _barsLayout.AddView(item);
                }
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Both the RelativeLayout and the inner LinearLayout are placed at the full r - l by b
            // - t size of this control, in its own coordinates.
            RelativeLayout relativeLayout = (RelativeLayout)GetChildAt(0);
            relativeLayout.Layout(0, 0, r - l, b - t);

            LinearLayout linearLayout = (LinearLayout)relativeLayout.GetChildAt(0);
            linearLayout.Layout(0, 0, r - l, b - t);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            RelativeLayout relativeLayout = (RelativeLayout)GetChildAt(0);
            LinearLayout linearLayout = (LinearLayout)relativeLayout.GetChildAt(0);
            LinearLayout barsLinearLayout = (LinearLayout)linearLayout.GetChildAt(0);
            LinearLayout shortMonthNameTextViewLinearLayout = (LinearLayout)linearLayout.GetChildAt(1);

            int width = MeasureSpec.GetSize(widthMeasureSpec);
            int height = MeasureSpec.GetSize(heightMeasureSpec);

            // Do not allow smoothbars to take any more space than the width of their container.
            // (if it does, their labels will go off screen)
            // Do this just before measuring as 'widthMeasureSpec' may vary during the measure process.
            CustomControlHelpers.ApplyBoundsToView(linearLayout, widthMeasureSpec, heightMeasureSpec);

            if (_itemSource != null)
            {
                // The loop assumes both rows hold Months.Count views. BindData keeps this true by
                // rebuilding both rows from the same list.
                if (barsLinearLayout.ChildCount > 0)
                {
                    for (int i = 0; i < _itemSource.Months.Count; i++)
                    {
                        ProgressBarWithBlip progressBar = (ProgressBarWithBlip)barsLinearLayout.GetChildAt(i);
                        PrirodexTextView subLabelTextView = (PrirodexTextView)shortMonthNameTextViewLinearLayout.GetChildAt(i);

                        // Traced for width 1080 and 6 months: 6/354.0 is about 0.01695, 12 divided
                        // by that is 708, and 1080/708 is about 1.53, so (1080 - 1.53) / 7
                        // truncates to 154.
                        int padding = (int)((width - (width / (12 / (_itemSource.Months.Count / 354.0)))) / (_itemSource.Months.Count + 1));

                        if (!Context.Resources.GetBoolean(Resource.Boolean.isTablet))
                            //This is a secret, note the padding will be 5% less then what it is supposed to be
                            //This is due the inconsistency of smoothbar between devices
                            //On a Samsung S4 the smoothbar only shows 15 bar (starting from left) out of 18
                            //This is to compensate that
                            padding = (int)(padding * 1.05);

                        // The padding is split across both sides. An odd value such as 163 gives
                        // (int)81.5 = 81 on the left and Math.Round(81.5) = 82 on the right, since
                        // Math.Round rounds halves to even.
                        progressBar.SetPadding((int)(padding / 2.0), 0,
                            (int)Math.Round(padding / 2.0), 0);

                        // Text sizes are reapplied on every measure pass, in scaled pixels: 10 on
                        // tablets or 18 otherwise for month labels, and 10 or 13 for bubble
                        // labels.
                        subLabelTextView.TextSize = Context.Resources.GetBoolean(Resource.Boolean.isTablet) ? 10 : 18;

                        progressBar.LabelTextView.TextSize = Context.Resources.GetBoolean(Resource.Boolean.isTablet) ? 10 : 13;
                    }
                }
            }
            // The control's own size is left to the base implementation, using the original specs.
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        public UsageHistoryDetailViewModel ItemsSource
        {
            get { return _itemSource; }
            set
            {
                _itemSource = value;
                // The null-conditional makes a null source compare as false. A null or empty
                // source is still stored, but nothing is rebuilt and _maxBarValue keeps its old
                // value.
                if (_itemSource?.Months.Count > 0)
                {
                    // The maximum is taken over per-month totals, summed the same way as in
                    // BindData. March entries of 2 and 3 plus one April entry of 4 give totals of
                    // 5, 5 and 4, so the maximum is 5.
                    _maxBarValue = _itemSource.Months.Max(m => _itemSource.Months.Where(x => x.MonthDate.Month == m.MonthNumber).Sum(x => x.UsageAmount));
                    BindData();
                }
            }
        }

        private void BindData()
        {
            // Rebuilding first guarantees one bar and one label per month in the current list
            // before the loop indexes them.
            CreateAllItems(true);

            RelativeLayout relativeLayout = (RelativeLayout)GetChildAt(0);
            LinearLayout linParentLayout = (LinearLayout)relativeLayout.GetChildAt(0);
            LinearLayout linearLayout = (LinearLayout)linParentLayout.GetChildAt(0);

            if (_itemSource != null)
            {
                for (int i = 0; i < _itemSource.Months.Count; i++)
                {
                    ProgressBarWithBlip progressBarWithBlip = (ProgressBarWithBlip)linearLayout.GetChildAt(i);

                    // For dataAmount there can be multiple packages in a month, add all values by month
                    var usageAmount = _itemSource.Months.Where(x => x.MonthDate.Month == _itemSource.Months[i].MonthNumber).Sum(x => x.UsageAmount);

                    // Every entry that shares a month number gets the same total, so two March
                    // entries produce two equal bars. With a maximum of 5, March shows 100 and
                    // April, at 4, shows 80.
                    progressBarWithBlip.FixedProgress = GetPercentage(usageAmount);
                    // Each space in the formatted text becomes a line break, so the label stacks
                    // vertically inside the bubble.
                    progressBarWithBlip.LabelTextView.Text = CreateBubbleLabel(usageAmount).Replace(' ', '\n');

                    // Only the month number is compared with the current local month, so an entry
                    // for the same month of another year is highlighted too.
                    if (_itemSource.Months[i].MonthNumber == DateTime.Now.Month)
                    {
                        //Update bar and color and bubble color
                        progressBarWithBlip.ProgressDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.current_month_smooth_bar);
                        progressBarWithBlip.BubbleLayout.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.current_month_usage_bubble);
                    }
                }
            }
        }

        /// <summary>
        /// Scales the value to 0-100 relative to _maxBarValue and truncates the result: 4.9 out of
        /// 5 gives 98.
        /// </summary>
        int GetPercentage(double value)
        {
            return (int)(value / _maxBarValue * 100);
        }

        /// <summary>
        /// DataAmount and VoiceAmount are both shown as byte sizes with one decimal place, and
        /// SmsAmount uses default double formatting. VoiceUsage shows minutes and seconds with Min
        /// on its own line, and any other type gets an empty label.
        /// </summary>
        private string CreateBubbleLabel(double UsageAmount)
        {
            switch (_itemSource.ContentType)
            {
                case UsageHistoryType.DataAmount:
                    return new DataSizeFormatter().ToPrettyByteSize(UsageAmount, 1);
                case UsageHistoryType.SmsAmount:
                    return UsageAmount.ToString();
                case UsageHistoryType.VoiceAmount:
                    return new DataSizeFormatter().ToPrettyByteSize(UsageAmount, 1);
                case UsageHistoryType.VoiceUsage:
                    return String.Format("{0}\nMin", new DataSizeFormatter().GetFormattedMinutesAndSeconds(UsageAmount, "SECONDS"));
                default:
                    return String.Empty;
            }

        }

        /// <summary>
        /// Maps 1 to 12 to three-letter English abbreviations; any other value yields NaM.
        /// </summary>
        private string GetMonthString(int month)
        {
            switch (month)
            {
                case 1:
                    return "Jan";
                case 2:
                    return "Feb";
                case 3:
                    return "Mar";
                case 4:
                    return "Apr";
                case 5:
                    return "May";
                case 6:
                    return "Jun";
                case 7:
                    return "Jul";
                case 8:
                    return "Aug";
                case 9:
                    return "Sep";
                case 10:
                    return "Oct";
                case 11:
                    return "Nov";
                case 12:
                    return "Dec";
                default:
                    return "NaM";
            }
        }
    }
}
