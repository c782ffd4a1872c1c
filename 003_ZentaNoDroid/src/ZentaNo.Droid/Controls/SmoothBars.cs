/*
 * Builds and draws a paged bar chart of usage-history costs, showing a fixed number of day columns
 * per page with left and right arrows to move between pages. Assigning ItemsSource computes the
 * largest cost and rebuilds the child views in CreateItems. OnMeasure, OnNextClick and
 * OnPreviousClick then find those views again by child index, so the order in which CreateItems
 * adds children must match the indexes they read. The two paging handlers share three fields as
 * state: the next data index, the count of bar slots filled so far, and a date tracker used for
 * the header and for filler days.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Views.Animations;
using Android.Widget;
using Android.Widget.Extensions;
using ZentaNo.Helpers;
using Java.Lang;
using Android.Animation;
using Android.Icu.Text;
using ZentaNo.Responses;
using static ZentaNo.Responses.GetBillingUsageHistoryDetailResponse;
using System.Collections.ObjectModel;
namespace ZentaNo.Droid.Controls
{
    /// <summary>
    /// ViewGroup whose only child is the vertical LinearLayout built in CreateItems. It nests as
    /// header (0), chart row (1) → previous button (0), bars row (1), next button (2), and each bar
    /// column holds bar (0), dashed axis image (1), day label (2).
    /// </summary>
    public class SmoothBars : ViewGroup
    {
        Paint _paintBarFill;
        int _orientation;
        private ObservableCollection<UsageHistoryDetailModel> _itemsSource;
        private string _headerText;
        public int _numberOfBarsPerPage;
        /// <summary>
        /// _dataIndex is the position in ItemsSource of the next item to show. _barIndex counts bar
        /// slots filled up to the end of the current page, including filler slots.
        /// </summary>
        private int _dataIndex, _barIndex;
        /// <summary>
        /// Date of the most recently filled slot. Filler slots step it forward one day each, and
        /// the header's month and year are taken from it after a page is filled.
        /// </summary>
        private DateTime _dayIntTracker;
        /// <summary>
        /// Largest Cost in ItemsSource, or 1 when the source is null or empty. GetPercentage
        /// divides by it.
        /// </summary>
        double _maxSpend;

        public SmoothBars(Context context)
            : this(context, null)
        {

        }

        public SmoothBars(Context context, IAttributeSet attrs)
            : this(context, attrs, Resource.Attribute.SmoothBarsStyle)
        {

        }

        /// <summary>
        /// Minimum fill percentage for any bar with a positive cost, so small costs stay visible.
        /// </summary>
        int _startingPercentage = 20;
        /// <summary>
        /// Colour and orientation come from styled attributes, falling back to the accent colour
        /// and an integer resource. The bars-per-page count defaults to 6 and can only be set
        /// through this overload.
        /// </summary>
        public SmoothBars(Context context, IAttributeSet attrs, int defStyle, int numberOfBarsPerPage = 6)
            : base(context, attrs, defStyle)
        {
            var resources = Resources;
            var defaultTrackColor = ContextCompat.GetColor(context, Resource.Color.colorAccent);
            var defaultOrientation = resources.GetInteger(Resource.Integer.smoothBarsOrientation);

            // Resolves attributes in order: XML attrs, the defStyle theme attribute, then the
            // Widget_SmoothBars style.
            TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.SmoothBars, defStyle, Resource.Style.Widget_SmoothBars);

            _numberOfBarsPerPage = numberOfBarsPerPage;
            _dataIndex = 0;
            _barIndex = 0;

            _paintBarFill = new Paint(PaintFlags.AntiAlias);
            _paintBarFill.SetStyle(Paint.Style.Fill);
            _paintBarFill.Color = styledAttributes.GetColor(Resource.Styleable.SmoothBars_barFillColor, defaultTrackColor);

            _orientation = styledAttributes.GetInt(Resource.Styleable.SmoothBars_orientation, defaultOrientation);

            // The TypedArray must be recycled once all values are read, and nothing may read from
            // it after this call.
            styledAttributes.Recycle();
        }

        /// <summary>
        /// Gives the single content child the whole area, in coordinates relative to this view.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            LinearLayout table = (LinearLayout)GetChildAt(0);
            table.Layout(0, 0, r - l, b - t);
        }
        /// <summary>
        /// Sizes every child to exact specs derived from the available width and height. Bar
        /// columns share the width left after the two arrow buttons.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // With no data source nothing has built the children yet. CreateItems runs here on
            // each measure pass while ItemsSource is null, so the index-based lookups below have
            // views to find.
            if (ItemsSource == null)
            {
                CreateItems();
            }
            int width = MeasureSpec.GetSize(widthMeasureSpec);
            int height = MeasureSpec.GetSize(heightMeasureSpec);

            LinearLayout mainContentView = (LinearLayout)GetChildAt(0);
            PrirodexTextView header = (PrirodexTextView)mainContentView.GetChildAt(0);
            LinearLayout chartView = (LinearLayout)mainContentView.GetChildAt(1);
            ImageButton previousButton = (ImageButton)chartView.GetChildAt(0);
            LinearLayout barsMainView = (LinearLayout)chartView.GetChildAt(1);
            ImageButton nextButton = (ImageButton)chartView.GetChildAt(2);

            // 30dp is the fixed width of each arrow button. It is also subtracted twice from the
            // width available to the bars.
            var padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, Resources.DisplayMetrics);

            var btnSpec = View.MeasureSpec.MakeMeasureSpec(padding, MeasureSpecMode.Exactly);

            var yAxisWidthNp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 35, Resources.DisplayMetrics);

            var yAxisWidth = View.MeasureSpec.MakeMeasureSpec(yAxisWidthNp, MeasureSpecMode.Exactly);

            // Integer division drops any remainder. For example, 1080px at density 3 gives padding
            // 90, so each column is (1080 − 180) / 6 = 150px and the bars row is 900px.
            var barsWidth = (width - (padding * 2)) / _numberOfBarsPerPage;
            var barsPercentageWidth = View.MeasureSpec.MakeMeasureSpec(barsWidth, MeasureSpecMode.Exactly);

            var headerHeightNp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, Resources.DisplayMetrics);
            var headerHeight = View.MeasureSpec.MakeMeasureSpec(headerHeightNp, MeasureSpecMode.Exactly);

            header.Measure(widthMeasureSpec, headerHeight);

            int heightNp = height;
            // The chart row gets whatever height is left below the fixed 60dp header.
            var chartHeight = height - headerHeightNp;
            var heightSpec = View.MeasureSpec.MakeMeasureSpec(chartHeight, MeasureSpecMode.Exactly);

            var barsFixedWidth = barsWidth * _numberOfBarsPerPage;
            chartView.Measure(View.MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), heightSpec);
            barsMainView.Measure(View.MeasureSpec.MakeMeasureSpec(barsFixedWidth, MeasureSpecMode.Exactly), heightSpec);

            LinearLayout item1 = (LinearLayout)barsMainView.GetChildAt(0);
            ImageView _XAxisLine = (ImageView)item1.GetChildAt(1);
            PrirodexTextView itemXAxisInfo = (PrirodexTextView)item1.GetChildAt(2);
            Bars item1Bar = (Bars)item1.GetChildAt(0);

            item1.Measure(barsPercentageWidth, heightSpec);

            // The bar height leaves room for the day label under it. This uses the label's height
            // as measured inside the first column, and every column reuses the result.
            int barHeight = chartHeight - (itemXAxisInfo.MeasuredHeight + itemXAxisInfo.PaddingTop);
            var barHeightSpec = View.MeasureSpec.MakeMeasureSpec(barHeight, MeasureSpecMode.Exactly);

            item1Bar.Measure(yAxisWidth, barHeightSpec);


            // Starts at 1 because the first column was measured above to derive barHeightSpec.
            for (int i = 1; i < _numberOfBarsPerPage; i++)
            {
                item1 = (LinearLayout)barsMainView.GetChildAt(i);
                _XAxisLine = (ImageView)item1.GetChildAt(1);
                itemXAxisInfo = (PrirodexTextView)item1.GetChildAt(2);
                item1Bar = (Bars)item1.GetChildAt(0);
                item1.Measure(barsPercentageWidth, heightSpec);
                item1Bar.Measure(yAxisWidth, barHeightSpec);
            }
            previousButton.Measure(btnSpec, heightSpec);
            nextButton.Measure(btnSpec, heightSpec);
            SetMeasuredDimension(width, height);
        }

        /// <summary>
        /// Only stores the value. The header view's text is set from _dayIntTracker in CreateItems
        /// and the paging handlers.
        /// </summary>
        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                _headerText = value;
            }
        }

        /// <summary>
        /// Advances one page. Given N bars per page, if fewer than N items remain, it first moves
        /// back so the final page ends exactly at the last item. For example, with 14 items and N =
        /// 6, the second press moves _dataIndex from 12 to 8 and shows items 8–13.
        /// </summary>
        void OnNextClick()
        {
            LinearLayout mainContentView = (LinearLayout)GetChildAt(0);
            PrirodexTextView header = (PrirodexTextView)mainContentView.GetChildAt(0);
            LinearLayout chartView = (LinearLayout)mainContentView.GetChildAt(1);
            ImageButton previousButton = (ImageButton)chartView.GetChildAt(0);
            ImageButton nextButton = (ImageButton)chartView.GetChildAt(2);
            LinearLayout barsMainView = (LinearLayout)chartView.GetChildAt(1);

            // Keeps the last page full of real data instead of padding it with filler days, as
            // long as Count ≥ N.
            if (_dataIndex + _numberOfBarsPerPage > ItemsSource.Count)
            {
                _dataIndex = ItemsSource.Count - _numberOfBarsPerPage;
                _barIndex = _dataIndex;
            }

            int index = _dataIndex;
            previousButton.Visibility = ViewStates.Visible;
            for (int i = 0; i < _numberOfBarsPerPage; i++)
            {
                LinearLayout item1 = (LinearLayout)barsMainView.GetChildAt(i);
                ImageView _XAxisLine = (ImageView)item1.GetChildAt(1);
                PrirodexTextView itemXAxisInfo = (PrirodexTextView)item1.GetChildAt(2);
                Bars item1Bar = (Bars)item1.GetChildAt(0);
                // Slots past the end of the data show a zero bar with the next calendar day after
                // the tracker, and the amount "0".
                if (_itemsSource != null && (index + i) < _itemsSource.Count)
                {
                    item1Bar.Progress = GetPercentage(_itemsSource[index + i].Cost);
                    item1Bar.RandAmount = _itemsSource[index + i].Cost.ToString();
                    // Alternates the fill drawable by slot position within the page, not by item
                    // index.
                    item1Bar.ProgressDrawable = i % 2 == 0 ? ContextCompat.GetDrawable(Context, Resource.Drawable.bar_fill_rand_green) : ContextCompat.GetDrawable(Context, Resource.Drawable.bar_fill_rand_blue);

                    itemXAxisInfo.Text = _itemsSource[index + i].UsageDateTime.Day.AddOrdinal();
                    _dayIntTracker = _itemsSource[index + i].UsageDateTime;
                    _dataIndex++;
                }
                else
                {
                    item1Bar.Progress = 0;
                    _dayIntTracker = _dayIntTracker.AddDays(1);
                    itemXAxisInfo.Text = _dayIntTracker.Day.AddOrdinal();
                    item1Bar.RandAmount = "0";
                }
                _barIndex += 1;
            }
            // "MMMM yyyy" gives the full month name and year of the last slot on the page.
            header.Text = _dayIntTracker.ToString("MMMM yyyy");
            // More pages exist only while the filled slot count is below the item count.
            if (_itemsSource != null && _barIndex < _itemsSource.Count)
            {
                nextButton.Visibility = ViewStates.Visible;
            }
            else
            {
                nextButton.Visibility = ViewStates.Invisible;
            }
            // A previous page exists only when the current page starts at or after N, i.e. when
            // _barIndex − 2N ≥ 0.
            if ((_barIndex - (_numberOfBarsPerPage * 2)) < 0)
            {
                previousButton.Visibility = ViewStates.Invisible;
            }
            else
            {
                previousButton.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Steps back one page by subtracting 2N from _barIndex, the end of the current page, to
        /// reach the start of the previous one, then refills the N slots from there.
        /// </summary>
        void OnPreviousClick()
        {
            LinearLayout mainContentView = (LinearLayout)GetChildAt(0);
            PrirodexTextView header = (PrirodexTextView)mainContentView.GetChildAt(0);
            LinearLayout chartView = (LinearLayout)mainContentView.GetChildAt(1);
            ImageButton previousButton = (ImageButton)chartView.GetChildAt(0);
            ImageButton nextButton = (ImageButton)chartView.GetChildAt(2);
            // After a clamped last page, _barIndex equals Count. It is rounded up to the next
            // multiple of N so that subtracting 2N lands on a page boundary. For example, with
            // Count 14 and N = 6: 14 − 2 + 6 = 18, then 18 − 12 = 6, so items 6–11 are shown.
            if (_barIndex == ItemsSource.Count && ItemsSource.Count % _numberOfBarsPerPage != 0)
            {
                _barIndex = ItemsSource.Count - (ItemsSource.Count % this._numberOfBarsPerPage) + this._numberOfBarsPerPage;
                _dataIndex = _barIndex;
            }
            // On the first page this fails, so the bars stay as they are and only the arrow
            // visibility is recomputed below.
            if ((_barIndex - (_numberOfBarsPerPage * 2)) >= 0)
            {
                LinearLayout barsView = (LinearLayout)chartView.GetChildAt(1);
                _barIndex = _barIndex - (_numberOfBarsPerPage * 2);
                // Moves the tracker back 2N − 1 days (11 when N is 6). Any filler slot on this
                // page then counts forward from that date.
                _dayIntTracker = _dayIntTracker.AddDays((-2 * _numberOfBarsPerPage + 1));
                int index = _barIndex;
                for (int i = 0; i < _numberOfBarsPerPage; i++)
                {
                    LinearLayout item1 = (LinearLayout)barsView.GetChildAt(i);
                    ImageView _XAxisLine = (ImageView)item1.GetChildAt(1);
                    PrirodexTextView itemXAxisInfo = (PrirodexTextView)item1.GetChildAt(2);
                    Bars item1Bar = (Bars)item1.GetChildAt(0);

                    if (_itemsSource != null && (index + i) < _itemsSource.Count)
                    {
                        item1Bar.Progress = GetPercentage(_itemsSource[index + i].Cost);
                        item1Bar.ProgressDrawable = i % 2 == 0 ? ContextCompat.GetDrawable(Context, Resource.Drawable.bar_fill_rand_green) : ContextCompat.GetDrawable(Context, Resource.Drawable.bar_fill_rand_blue);
                        item1Bar.RandAmount = _itemsSource[index + i].Cost.ToString();
                        itemXAxisInfo.Text = _itemsSource[index + i].UsageDateTime.Day.AddOrdinal();
                        _dayIntTracker = _itemsSource[index + i].UsageDateTime;
                        // Leaves _dataIndex just past the last real item shown, so a following
                        // OnNextClick continues from there.
                        _dataIndex = index + (i + 1);
                    }
                    else
                    {
                        item1Bar.Progress = 0;
                        _dayIntTracker = _dayIntTracker.AddDays(1);
                        itemXAxisInfo.Text = _dayIntTracker.Day.AddOrdinal();
                        item1Bar.RandAmount = "0";
                    }

                    _barIndex += 1;
                }
                header.Text = _dayIntTracker.ToString("MMMM yyyy");
            }
            if (_itemsSource != null && _barIndex < _itemsSource.Count)
            {
                nextButton.Visibility = ViewStates.Visible;
            }
            else
            {
                nextButton.Visibility = ViewStates.Invisible;
            }
            if ((_barIndex - (_numberOfBarsPerPage * 2)) < 0)
            {
                previousButton.Visibility = ViewStates.Invisible;
            }
            else
            {
                previousButton.Visibility = ViewStates.Visible;
            }
        }
        /// <summary>
        /// Discards any existing children and rebuilds the whole hierarchy, filling the first page
        /// from item 0. Both indexes end at N when there are at least N items.
        /// </summary>
        void CreateItems()
        {
            this.RemoveAllViews();
            _barIndex = 0; _dataIndex = 0;
            // With no data, the tracker starts at the current time, so the filler labels run from
            // tomorrow onward.
            _dayIntTracker = DateTime.Now;
            LinearLayout mainContentView = new LinearLayout(Context);
            mainContentView.Orientation = Orientation.Vertical;
            PrirodexTextView header = new PrirodexTextView(mainContentView.Context)
            {
                TextSize = 12,
            };
            var marginDP = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, Resources.DisplayMetrics);
            header.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.white_text_color));
            header.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            {
                LeftMargin = marginDP,
                RightMargin = marginDP,
            };
            mainContentView.AddView(header);
            LinearLayout chartView = new LinearLayout(mainContentView.Context);
            chartView.Orientation = Orientation.Horizontal;
            ImageButton previousButton = new ImageButton(chartView.Context);
            previousButton.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            previousButton.SetBackgroundColor(Color.Transparent);
            previousButton.SetImageResource(Resource.Drawable.arrow_left_white);
            previousButton.Click += (sender, e) => { OnPreviousClick(); };
            previousButton.Visibility = ViewStates.Invisible;
            chartView.AddView(previousButton);
            LinearLayout barsView = new LinearLayout(chartView.Context);
            barsView.Orientation = Orientation.Horizontal;
            // Each pass builds one column and adds its children as bar, dashed axis line and
            // label. The other methods read them back by those positions.
            for (int i = 0; i < _numberOfBarsPerPage; i++)
            {
                LinearLayout item1 = new LinearLayout(barsView.Context);
                item1.Orientation = Orientation.Vertical;
                var barsMaxHeightDP = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics);
                var barWidthDP = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, Resources.DisplayMetrics);
                LinearLayout.LayoutParams columnLayoutParams = new LinearLayout.LayoutParams(barWidthDP, barsMaxHeightDP)
                {
                    Gravity = GravityFlags.CenterHorizontal
                };
                Bars item1_Bar = new Bars(item1.Context, null, 16843068)
                {
                    Visibility = ViewStates.Visible,
                    ProgressDrawable = i % 2 == 0 ? ContextCompat.GetDrawable(Context, Resource.Drawable.bar_fill_rand_green) : ContextCompat.GetDrawable(Context, Resource.Drawable.bar_fill_rand_blue),
                    Indeterminate = false
                };
                PrirodexTextView itemXAxisInfo = new PrirodexTextView(item1.Context)
                {
                    TextSize = 11,
                };
                itemXAxisInfo.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.steel_grey));
                var paddingDP1 = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics);
                itemXAxisInfo.SetPadding(0, paddingDP1, 0, 0);
                itemXAxisInfo.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent) { 
                    Gravity = GravityFlags.CenterHorizontal,
                    TopMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics),
                };
                itemXAxisInfo.Gravity = GravityFlags.CenterHorizontal;
                // Only in the data branch does the bar get a progress value. Filler bars keep the
                // ProgressBar default and get the amount "0", so tapping them still shows a popup.
                if (_itemsSource != null && i < _itemsSource.Count)
                {
                    item1_Bar.Progress = GetPercentage(_itemsSource[i].Cost);
                    item1_Bar.RandAmount = _itemsSource[i].Cost.ToString();
                    item1_Bar.ProgressDrawable = i % 2 == 0 ? ContextCompat.GetDrawable(Context, Resource.Drawable.bar_fill_rand_green) : ContextCompat.GetDrawable(Context, Resource.Drawable.bar_fill_rand_blue);

                    itemXAxisInfo.Text = _itemsSource[i].UsageDateTime.Day.AddOrdinal();
                    _dayIntTracker = _itemsSource[i].UsageDateTime;
                    _dataIndex += 1;
                }
                else
                {
                    _dayIntTracker = _dayIntTracker.AddDays(1);
                    itemXAxisInfo.Text = _dayIntTracker.Day.AddOrdinal();
                    item1_Bar.RandAmount = "0";
                }
                // Set on every pass, so the header ends up showing the month of the last slot.
                header.Text = _dayIntTracker.ToString("MMMM yyyy");


                item1_Bar.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                {
                    Gravity = GravityFlags.CenterHorizontal,
                };
                item1.AddView(item1_Bar);
                var xaxislinelayoutHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, Resources.DisplayMetrics);
                var xDrawabaleWidth = (BitmapDrawable)ContextCompat.GetDrawable(item1.Context, Resource.Drawable.dash_xaxis);
                ImageView _XAxisLine = new ImageView(item1.Context);
                _XAxisLine.SetImageResource(Resource.Drawable.dash_xaxis);
                var xDrawableHeight1 = xDrawabaleWidth.Bitmap.Height;
                // Half the difference between the 30dp band and the dash bitmap's height. The cast
                // above requires dash_xaxis to be a bitmap drawable. At density 3 with a 6px
                // bitmap this is (90 − 6) / 2 = 42.
                var marginLeftPercentage = (int)((float)(xaxislinelayoutHeight - xDrawableHeight1) / 2);
                // The negative top margin, −(bitmap height + 42) in the example above, pulls the
                // dashed line up to overlap the bottom of the bar above it.
                _XAxisLine.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
                {
                    Gravity = GravityFlags.CenterHorizontal,
                    TopMargin = -1 * (xDrawableHeight1 + marginLeftPercentage),
                };
                item1.AddView(_XAxisLine);
                item1.AddView(itemXAxisInfo);
                barsView.AddView(item1);
                _barIndex += 1;
            }
            chartView.AddView(barsView);
            ImageButton nextButton = new ImageButton(chartView.Context);
            nextButton.SetBackgroundColor(Color.Transparent);
            nextButton.SetImageResource(Resource.Drawable.arrow_right_white);
            nextButton.Click += (sender, e) => { OnNextClick(); };
            nextButton.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            // The next arrow is hidden when there is no data or when all items fit on the first
            // page. The previous arrow always starts hidden.
            if (_itemsSource == null || _barIndex >= _itemsSource.Count)
                nextButton.Visibility = ViewStates.Invisible;
            chartView.AddView(nextButton);
            mainContentView.AddView(chartView);
            this.AddView(mainContentView);
        }
        /// <summary>
        /// Only assignment triggers a rebuild. The setter attaches no CollectionChanged handler to
        /// the collection.
        /// </summary>
        public ObservableCollection<UsageHistoryDetailModel> ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                _itemsSource = value;
                // Computed before CreateItems runs, because CreateItems calls GetPercentage, which
                // divides by this value.
                if (_itemsSource != null && _itemsSource.Count > 0)
                    _maxSpend = _itemsSource.DefaultIfEmpty(new UsageHistoryDetailModel { Cost = 1 }).Max(x => x.Cost);
                else
                    this._maxSpend = 1;

                CreateItems();
            }
        }

        /// <summary>
        /// Maps a cost onto 20–100 for positive values and 0 otherwise.
        /// </summary>
        private int GetPercentage(double val)
        {
            // For example, with _maxSpend 200 and val 50: (50 / 200) × 80 = 20, so 40 is returned.
            // A cost of 200 gives 80 + 20 = 100. The cast truncates toward zero.
            var temp = (int)((val / this._maxSpend) * (100 - _startingPercentage));
            return val > 0 ? temp + _startingPercentage : 0;
        }

        /// <summary>
        /// ProgressBar that holds a display amount string and shows it in a popup balloon when
        /// touched.
        /// </summary>
        class Bars : ProgressBar
        {
            public Bars(Context context) : base(context) { }
            public Bars(Context context, IAttributeSet attrs) : base(context, attrs) { }
            public Bars(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
            public Bars(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
            protected Bars(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            string _randAmount;
            /// <summary>
            /// Opens the popup for any touch event, without checking the action. Because it returns
            /// false, the view does not claim the gesture, so Android normally delivers only the
            /// initial down event here.
            /// </summary>
            public override bool OnTouchEvent(MotionEvent e)
            {
                var x = (int)e.GetX();
                var y = (int)e.GetY();
                int[] screenLocation = new int[2];
                GetLocationInWindow(screenLocation);
                // A null or empty amount shows nothing. Bars built by CreateItems always have an
                // amount, including "0" for filler slots.
                if (!string.IsNullOrEmpty(RandAmount))
                {
                    Dialog dialog = new Dialog(Context, Resource.Style.DraroRa_DialogStyle);
                    dialog.SetContentView(Resource.Layout.custom_data_bar_popup);
                    dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                    dialog.SetCanceledOnTouchOutside(true);
                    var pointerDrawable = (BitmapDrawable)ContextCompat.GetDrawable(Context, Resource.Drawable.balloon_r);
                    var text = dialog.FindViewById<PrirodexTextView>(Resource.Id.tv_bar_text);
                    text.Text = "R" + RandAmount;

                    WindowManagerLayoutParams lp = dialog.Window.Attributes;
                    lp.Flags &= ~WindowManagerFlags.DimBehind;
                    lp.Gravity = GravityFlags.Left | GravityFlags.Top;
                    // With Left|Top gravity, X and Y are offsets from the window's top-left. This
                    // centres the balloon on the bar: for a bar at x 100 and width 60 with a 120px
                    // balloon, X = 100 − (120 − 60) / 2 = 70. Y centres it vertically in the same
                    // way.
                    lp.X = screenLocation[0] - (pointerDrawable.Bitmap.Width - Width) / 2;
                    lp.Y = screenLocation[1] + ((Height - pointerDrawable.Bitmap.Height) / 2);
                    LinearLayout containerLayout = dialog.FindViewById<LinearLayout>(Resource.Id.lyt_custom_data_bar);
                    Animation anim = AnimationUtils.LoadAnimation(Context, Resource.Animation.abc_popup_enter);
                    containerLayout.StartAnimation(anim);
                    dialog.Show();
                }
                // Returning false leaves the touch unconsumed for the base ProgressBar handling
                // and for parent views.
                return false;
            }
            public string RandAmount
            {
                get { return _randAmount; }
                set
                {
                    _randAmount = value;
                }
            }
        }
    }
}
