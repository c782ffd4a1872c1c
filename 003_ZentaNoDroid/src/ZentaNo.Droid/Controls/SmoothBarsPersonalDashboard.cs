/*
 * Draws a six-column monthly usage bar chart: assigning ItemsSource throws away the child views
 * and rebuilds them. The rebuilt tree is a vertical layout holding a header label and a row of
 * columns. Each column holds a Bars progress bar, a unit-of-measure icon and a month label.
 * OnMeasure walks that exact tree by child index, so its shape and order must match what
 * CreateItems builds. Bar height is usage scaled against ItemsSource.MaxUsageAmount with a 20%
 * floor for any nonzero usage, and the bar's drawable is picked from the unscaled percentage.
 * Touching a bar opens a tooltip dialog over it that shows the bar's popup label, formatted by
 * content type.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using ZentaNo.Enumerations;
using ZentaNo.Interfaces;
using ZentaNo.Models;
using MvvmCross.Platform;
using static ZentaNo.Helpers.DataSizeFormatter;

namespace ZentaNo.Droid.Controls
{
    public class SmoothBarsPersonalDashboard : ViewGroup
    {
        /// <summary>
        /// Fill paint whose color comes from the sb_barFillColor styled attribute, falling back to
        /// the white_a color resource.
        /// </summary>
        private Paint _paintBarFill;

        private int _orientation;

        /// <summary>
        /// Column count, fixed at 6 in the constructor; it sets how many columns CreateItems builds
        /// and how OnMeasure divides the width.
        /// </summary>
        private int _numberOfBarsPerPage;

        private int _dataIndex;

        private int _barIndex;

        private DateTime _dayIntTracker;
        /// <summary>
        /// Minimum progress, in percent, given to any bar with nonzero usage; GetPercentage maps
        /// usage onto the range 20..100 above it.
        /// </summary>
        private int _startingPercentage = 20;

        public string HeaderText { get; set; }

        /// <summary>
        /// Resolved from the MvvmCross container on first access and cached in _dataSizeFormatter
        /// after that.
        /// </summary>
        protected IDataSizeFormatter DataSizeFormatter
        {
            get { return _dataSizeFormatter ?? (_dataSizeFormatter = Mvx.Resolve<IDataSizeFormatter>()); }
        }

        private IDataSizeFormatter _dataSizeFormatter;

        public SmoothBarsPersonalDashboard(Context context)
            : this(context, null)
        {
        }

        public SmoothBarsPersonalDashboard(Context context, IAttributeSet attrs)
            : this(context, attrs, Resource.Attribute.smoothBarsStyle)
        {
        }

        /// <summary>
        /// Fallback values are read from resources first, and the styled attributes for this
        /// control then override them.
        /// </summary>
        public SmoothBarsPersonalDashboard(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            var resources = Resources;
            var barFillColor = ContextCompat.GetColor(context, Resource.Color.white_a);

            var orientation = resources.GetInteger(Resource.Integer.smoothbars_orientation);


            // Looks up SmoothBars attributes from the XML attributes, then the defStyle theme
            // attribute, then the Widget_SmoothBars style.
            TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmoothBars, defStyle,
                Resource.Style.Widget_SmoothBars);
            _numberOfBarsPerPage = 6;
            _dataIndex = 0;
            _barIndex = 0;

            _paintBarFill = new Paint(PaintFlags.AntiAlias);
            _paintBarFill.SetStyle(Paint.Style.Fill);
            _paintBarFill.Color = styledAttributes.GetColor(Resource.Styleable.SmoothBars_sb_barFillColor, barFillColor);
            _orientation = styledAttributes.GetInt(Resource.Styleable.SmoothBars_sb_orientation, orientation);
            // Recycle must come after the last read from the TypedArray, because the array can't
            // be used once it is released.
            styledAttributes.Recycle();
        }

        /// <summary>
        /// Gives the single root LinearLayout the whole bounds of this view, translated to local
        /// coordinates; that layout then positions its own children.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var child = GetChildAt(0) as LinearLayout;
            child?.Layout(0, 0, r - l, b - t);
        }

        /// <summary>
        /// Width and height are taken from the spec sizes whatever the spec mode. Every cast below
        /// assumes the tree built by CreateItems: title at index 0 and the bar row at index 1, and
        /// in each column the bar, icon and month label at 0, 1 and 2.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var width = MeasureSpec.GetSize(widthMeasureSpec);
            var height = MeasureSpec.GetSize(heightMeasureSpec);
            var child = GetChildAt(0) as LinearLayout;

            if (child != null)
            {
                var title = (PrirodexTextView)child.GetChildAt(0);
                var parentBarSection = (LinearLayout)child.GetChildAt(1);
                var barSection = (LinearLayout)parentBarSection.GetChildAt(0);
                var fixWidth = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 35, this.Resources.DisplayMetrics);
                var barSectionWidthSpec = MeasureSpec.MakeMeasureSpec(fixWidth, MeasureSpecMode.Exactly);

                // Integer division splits the full width evenly; for example 1080 px over 6
                // columns gives 180 px per column.
                var barWidth = width/_numberOfBarsPerPage;
                var barWidthSpec = MeasureSpec.MakeMeasureSpec(barWidth, MeasureSpecMode.Exactly);

                // The header row is pinned to 60dp, and the bar area gets whatever height is left.
                var titleHeight = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, this.Resources.DisplayMetrics);
                var titleHeightSpec = MeasureSpec.MakeMeasureSpec(titleHeight, MeasureSpecMode.Exactly);

                title.Measure(widthMeasureSpec, titleHeightSpec);

                var previousWidthMeasureSpec = widthMeasureSpec;

                var parentBarSectionHeight = height - titleHeight;
                var barSectionHeight = height - titleHeight;
                var barSectionHeightSpec = MeasureSpec.MakeMeasureSpec(parentBarSectionHeight,
                    MeasureSpecMode.Exactly);
                // Six column widths of the bar row, the same count as _numberOfBarsPerPage.
                var totalBarSectionWidth = barWidth * 6;
                parentBarSection.Measure(MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly),
                    barSectionHeightSpec);
                barSection.Measure(MeasureSpec.MakeMeasureSpec(totalBarSectionWidth, MeasureSpecMode.Exactly),
                    barSectionHeightSpec);

                var barColumn = (LinearLayout)barSection.GetChildAt(0);

                var xAxisLine = (ImageView)barColumn.GetChildAt(1);
                var text = (PrirodexTextView)barColumn.GetChildAt(2);

                // The first column is measured on its own because its month label's measured
                // height sets the bar height that every column then reuses.
                barColumn.Measure(barWidthSpec, barSectionHeightSpec);

                // The bar gets the section height minus the label's height and top padding; for
                // example 420 px left, a 60 px label and 30 px padding give a 330 px bar.
                var barHeight = barSectionHeight - (text.MeasuredHeight + text.PaddingTop);
                var barHeightSpec = MeasureSpec.MakeMeasureSpec(barHeight,
                    MeasureSpecMode.Exactly);

                ((Bars)barColumn.GetChildAt(0)).Measure(barSectionWidthSpec, barHeightSpec);

                // Measures the other columns with the same column-width, section-height and bar
                // specs as the first one.
                for (var i = 1; i < _numberOfBarsPerPage; i++)
                {
                    barColumn = (LinearLayout)barSection.GetChildAt(i);

                    xAxisLine = (ImageView)barColumn.GetChildAt(1);
                    text = (PrirodexTextView)barColumn.GetChildAt(2);
                    barColumn.Measure(barWidthSpec, barSectionHeightSpec);
                    ((Bars)barColumn.GetChildAt(0)).Measure(barSectionWidthSpec, barHeightSpec);
                }
            }

            // Reports the raw spec sizes, including when there is no child yet.
            SetMeasuredDimension(width, height);
        }

        /// <summary>
        /// Runs from the ItemsSource setter after RemoveAllViews. It builds baseLayout (vertical),
        /// which holds the header label and fieldLayout; fieldLayout holds barLayout, and barLayout
        /// holds one vertical column per bar.
        /// </summary>
        void CreateItems()
        {
            _dayIntTracker = DateTime.Today;

            var baseLayout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
            };

            var headerLabel = new PrirodexTextView(baseLayout.Context);
            int headerMargin = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, this.Resources.DisplayMetrics);
            headerLabel.TextSize = 12;
            headerLabel.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Color.grey_f));
            var headerLayoutParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            headerLayoutParams.LeftMargin = headerMargin;
            headerLayoutParams.RightMargin = headerMargin;
            headerLabel.LayoutParameters = headerLayoutParams;
            baseLayout.AddView(headerLabel);

            var fieldLayout = new LinearLayout(baseLayout.Context)
            {
                Orientation = Orientation.Horizontal,
            };

            var barLayout = new LinearLayout(fieldLayout.Context);
            barLayout.Orientation = Orientation.Horizontal;

            for (int i = 0; i < _numberOfBarsPerPage; i++)
            {
                LinearLayout childLayout = new LinearLayout(barLayout.Context);
                childLayout.Orientation = Orientation.Vertical;
                int textHeight = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, this.Resources.DisplayMetrics);
                int textWidth = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, this.Resources.DisplayMetrics);

                var barLayoutParams = new LinearLayout.LayoutParams(textWidth, textHeight);
                barLayoutParams.Gravity = GravityFlags.CenterHorizontal;

                var sbar = new Bars(childLayout.Context, null, Android.Resource.Attribute.ProgressDrawable)
                {
                    Visibility = ViewStates.Visible,
                    ProgressDrawable = i % 2 == 0
                        ? ContextCompat.GetDrawable(Context, Resource.Drawable.progress_bar)
                        : ContextCompat.GetDrawable(Context, Resource.Drawable.progress_bar_1),
                    Indeterminate = false
                };

                var dayLabel = new PrirodexTextView(childLayout.Context);
                dayLabel.TextSize = 11;
                dayLabel.SetTextColor(ContextCompat.GetColorStateList(this.Context, Resource.Color.grey_f));

                int topPaddingDp = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, this.Resources.DisplayMetrics);
                dayLabel.SetPadding(0, topPaddingDp, 0, 0);
                var dayLabelLayoutParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                dayLabelLayoutParams.Gravity = GravityFlags.CenterHorizontal;
                int topMargin = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, this.Resources.DisplayMetrics);
                dayLabelLayoutParams.TopMargin = topMargin;
                dayLabel.LayoutParameters = dayLabelLayoutParams;
                dayLabel.Gravity = GravityFlags.CenterHorizontal;

                // With data, column i takes its date from Months[i], then uses the first entry
                // whose MonthNumber matches that month. If none matches, it uses a placeholder
                // that carries only the date.
                if (ItemsSource != null && i < _numberOfBarsPerPage)
                {
                    var barDate = ItemsSource.Months[i].MonthDate;
                    var barMonth = barDate.Month;

                    var historyMonthData = ItemsSource.Months.FirstOrDefault(x => x.MonthNumber == barMonth);

                    if (historyMonthData == null)
                    {
                        historyMonthData = new UsageHistoryMonthViewModel
                        {
                            MonthDate = barDate
                        };
                    }

                    // Progress uses the floor-scaled percentage, while the drawable uses the raw
                    // percentage; for a max of 100 and usage 10, progress is 28 and the drawable
                    // band is the one under 25.
                    sbar.Progress = GetPercentage(historyMonthData.UsageAmount);
                    sbar.PopupLabel = CreatePopupLabel(historyMonthData);
                    sbar.ProgressDrawable = GetProgressDrawable(Context, CalculatePercentage(historyMonthData.UsageAmount));
                    dayLabel.Text= barDate.ToString("MMM");
                    _dayIntTracker = historyMonthData.MonthDate;
                    _dataIndex++;
                }
                else
                {
                    // With no data, labels count back from the current month: column 0 shows five
                    // months ago and column 5 shows this month.
                    dayLabel.Text = DateTime.Today.AddMonths(-(_numberOfBarsPerPage - i - 1)).ToString("MMM");
                }

                headerLabel.Text = string.Empty;


                sbar.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)
                {
                    Gravity = GravityFlags.CenterHorizontal
                };

                // Children are added as bar, icon, month label, in that order, because OnMeasure
                // reads them back by those indexes.
                childLayout.AddView(sbar);
                var unitOfMeasureLayoutSize = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, this.Resources.DisplayMetrics);
                var ll = new ImageView(childLayout.Context);
                var drawableResId = GetUnitOfMeasureImage();
                // The icon gets a negative top margin equal to the bitmap height plus half the
                // space left in a 30dp box, which pulls it up over the bottom of the bar. For
                // example, 90 px for 30dp with a 48 px bitmap gives -(48 + 21) = -69.
                if (drawableResId != null)
                {
                    // The cast needs the resource to be a bitmap drawable, because its Bitmap
                    // height is read for the margin.
                    var image = (BitmapDrawable) ContextCompat.GetDrawable(childLayout.Context, (int) drawableResId);
                    ll.SetImageResource((int) drawableResId);
                    ll.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.WrapContent,
                        LayoutParams.WrapContent)
                    {
                        Gravity = GravityFlags.CenterHorizontal,
                        TopMargin = (-1 * (image.Bitmap.Height + (unitOfMeasureLayoutSize - image.Bitmap.Height) / 2))
                    };
                }

                // The ImageView is added even when no icon resource was found, so the month label
                // stays at index 2.
                childLayout.AddView(ll);
                childLayout.AddView(dayLabel);
                barLayout.AddView(childLayout);
                _barIndex++;
            }

            fieldLayout.AddView(barLayout);
            baseLayout.AddView(fieldLayout);
            AddView(baseLayout);
        }

        /// <summary>
        /// SMS and Voice show the raw amount; Data is formatted in MB by the formatter; Video is
        /// shown as minutes from seconds with an "M" suffix. Any other type, or no ItemsSource,
        /// gives an empty string, and an empty label stops Bars from opening a tooltip.
        /// </summary>
        private string CreatePopupLabel(UsageHistoryMonthViewModel historyMonthData)
        {
            switch (ItemsSource?.ContentType)
            {
                case UsageHistoryType.SMS:
                    return historyMonthData.UsageAmount.ToString();
                case UsageHistoryType.Voice:
                    return historyMonthData.UsageAmount.ToString();
                case UsageHistoryType.Data:
                    return
                        DataSizeFormatter.ToPrettyByteSize(historyMonthData.UsageAmount, 0, DataSizes.MB, DataSizes.MB, true);
                case UsageHistoryType.Video:
                    return string.Format("{0}M", DataSizeFormatter.GetFormattedMinutesAndSeconds(historyMonthData.UsageAmount, "SECONDS", 0));
            }

            return string.Empty;
        }
        /// <summary>
        /// Returns null when there is no ItemsSource or the type is not listed; CreateItems then
        /// leaves the icon view without an image.
        /// </summary>
        private int? GetUnitOfMeasureImage()
        {
            switch (ItemsSource?.ContentType)
            {
                case UsageHistoryType.SMS:
                    return Resource.Drawable.small_sms_icon_white_small;
                case UsageHistoryType.Voice:
                    return Resource.Drawable.small_voice_icon_white_small;
                case UsageHistoryType.Data:
                    return Resource.Drawable.small_sms_icon_white_small;
                case UsageHistoryType.Video:
                    return Resource.Drawable.small_video_icon_white_small;
            }
            return null;
        }
        /// <summary>
        /// Picks one of four bands from the raw percentage: below 25, below 50, below 75, and the
        /// rest; for example 60 gives progress_bar_2, and anything over 100 falls into the last
        /// band.
        /// </summary>
        private Drawable GetProgressDrawable(Context context, int value)
        {
            if (value < 25)
                return ContextCompat.GetDrawable(context, Resource.Drawable.progress_bar_25percent);
            if (value < 50)
            {
                return ContextCompat.GetDrawable(context, Resource.Drawable.progress_bar);
            }
            if (value < 75)
            {
                return ContextCompat.GetDrawable(context, Resource.Drawable.progress_bar_2);
            }
            return ContextCompat.GetDrawable(context, Resource.Drawable.progress_bar_3);
        }

        public UsageHistoryDetailViewModel ItemsSource
        {
            get { return _itemsSource; }

            // Every assignment rebuilds the whole view tree, including a repeat of the same
            // instance or null; null gives default bars with month labels counted back from today.
            set
            {
                _itemsSource = value;
                RemoveAllViews();
                CreateItems();
            }
        }

        private UsageHistoryDetailViewModel _itemsSource;
        /// <summary>
        /// Truncated share of MaxUsageAmount in percent; for example 30 of 120 gives 25.
        /// </summary>
        public int CalculatePercentage(double usageAmount)
        {
            if (ItemsSource == null)
            {
                return 0;
            }
            int percentValue = (int)((usageAmount / ItemsSource.MaxUsageAmount) * 100);

            return percentValue;
        }
        /// <summary>
        /// Scales usage onto the 80 points above the floor and then adds the floor. For example,
        /// with a max of 100 and usage 50, that is 40 + 20 = 60; usage 100 gives 100 and usage 0
        /// stays 0.
        /// </summary>
        private int GetPercentage(double val)
        {
            if (ItemsSource == null)
            {
                return 0;
            }
            var percentVal = (int) ((val/ItemsSource.MaxUsageAmount)*(100 - _startingPercentage));

            return (val > 0 ? percentVal + _startingPercentage : 0);
        }

        /// <summary>
        /// Progress bar that carries its own tooltip text and shows it in a dialog when touched.
        /// </summary>
        internal class Bars : ProgressBar
        {
            /// <summary>
            /// Stops a second dialog from opening while one is on screen; the dialog's DismissEvent
            /// sets it back to false.
            /// </summary>
            bool IsModalShown;
            public Bars(Context context)
                : base(context)
            {
            }

            public Bars(Context context, IAttributeSet attrs)
                : base(context, attrs)
            {
            }

            public Bars(Context context, IAttributeSet attrs, int defStyleAttr)
                : base(context, attrs, defStyleAttr)
            {
            }

            public Bars(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
                : base(context, attrs, defStyleAttr, defStyleRes)
            {
            }

            protected Bars(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Runs for any motion event action; the IsModalShown flag keeps repeated events from
            /// stacking dialogs. Returning false means the bar does not consume the event, so
            /// Android sends it no further events of that gesture.
            /// </summary>
            public override bool OnTouchEvent(MotionEvent e)
            {
                var x = (int)e.GetX();
                var y = (int)e.GetY();
                int[] location = new int[2];
                GetLocationInWindow(location);

                // An empty PopupLabel means there is no tooltip to show, which is what
                // CreatePopupLabel returns for unknown content types.
                if (!string.IsNullOrEmpty(PopupLabel) && !IsModalShown)
                {
                    var modalView = new Dialog(Context, Resource.Style.dialog);


                    modalView.SetContentView(Resource.Layout.dialog_tooltip);
                    
                    // A transparent window background makes only the tooltip layout show, and
                    // touching outside it dismisses the dialog.
                    modalView.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                    modalView.SetCanceledOnTouchOutside(true);

                    var indicatorBitmap =
                        (BitmapDrawable)
                            ContextCompat.GetDrawable(Context, Resource.Drawable.usage_history_indicator_2);

                    var tooltiplabel = modalView.FindViewById<PrirodexTextView>(Resource.Id.tooltip_text);
                    tooltiplabel.Text = PopupLabel;
                    var resources = this.Resources;
                    var metrics = resources.DisplayMetrics;
                    var dp = ConvertPixelsToDp(metrics.WidthPixels);

                    // The label is measured with an at-most width limit taken from the display
                    // width, which gives its natural width for centering it below.
                    var widthSpec = MeasureSpec.MakeMeasureSpec(dp, MeasureSpecMode.AtMost);
                    var heightSpec = MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
                    tooltiplabel.Measure(widthSpec, heightSpec);
                    var width = tooltiplabel.MeasuredWidth;
                    var lp = modalView.Window.Attributes;
                    // Clears the dim flag so the screen behind the tooltip stays undimmed.
                    lp.Flags = lp.Flags & ~WindowManagerFlags.DimBehind;
                    // Left and top gravity make the X and Y offsets below count from the window's
                    // top-left corner.
                    lp.Gravity = GravityFlags.Left | GravityFlags.Top;
                    // Centers the label over the bar, allowing an extra 12dp when the label is
                    // narrower than the bar and 6dp otherwise. For example, left 100, bar width
                    // 60, label 40 and 12dp = 24 px give 100 + 30 - 32 = 98.
                    lp.X = (location[0] + (this.Width / 2 -
                                          (width + ConvertDpToPixels(((width < Width) ? 12 : 6))) /
                                           2));
                    // Vertically centers the indicator bitmap's height inside the bar's height.
                    lp.Y = (location[1] + (Height - indicatorBitmap.Bitmap.Height) / 2);
                    var linearlayout = modalView.FindViewById<LinearLayout>(Resource.Id.linear);

                    Animation fadeIn = AnimationUtils.LoadAnimation(this.Context, Resource.Animation.fadein);

                    linearlayout.StartAnimation(fadeIn);
                    // The handler is attached before Show, and the flag is set after it, so
                    // dismissing the dialog re-enables the tooltip.
                    modalView.DismissEvent += (b, c) => { IsModalShown = false; };

                    modalView.Show();
                    IsModalShown = true;
                }
                return false;
            }

            public string PopupLabel { get; set; }

            /// <summary>
            /// Adding 0.5 before truncating rounds positive values to the nearest pixel; for
            /// example 12dp at density 2.625 gives 31.5 + 0.5 = 32.
            /// </summary>
            private int ConvertDpToPixels(float dp)
            {
                return (int)(dp * Resources.DisplayMetrics.Density + 0.5f);
            }

            /// <summary>
            /// Truncates toward zero, so fractional dp are dropped.
            /// </summary>
            private int ConvertPixelsToDp(float pixelValue)
            {
                return (int)(pixelValue / Resources.DisplayMetrics.Density);
            }
        }      
    }
}
