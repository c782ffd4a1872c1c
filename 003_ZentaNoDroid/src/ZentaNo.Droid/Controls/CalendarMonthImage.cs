/*
 * Draws a calendar icon with the current month's short name in uppercase, centred over it. Each
 * full constructor reads a text colour from the `CalendarMonthImage` styleable, then calls `Init`.
 * `Init` builds one RelativeLayout child that holds the blank calendar image at index 0 and the
 * text view at index 1. `OnMeasure` and `OnLayout` depend on that exact child order. Setting
 * `MonthName` only rewrites the label text.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace ZentaNo.Droid.Controls
{
    public class CalendarMonthImage : ViewGroup
    {
        PrirodexTextView _calendarText;
        Android.Graphics.Color _textColor;
        DateTime? _monthName;

        /// <summary>
        /// Chains to the three-argument constructor with a default style attribute of 0, so every
        /// inflation path goes through `Init`.
        /// </summary>
        public CalendarMonthImage(Context context) : this(context, null)
        {
        }

        public CalendarMonthImage(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public CalendarMonthImage(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // Fallback colour for when neither the XML nor the style supplies
            // `calendarMonth_textColor`.
            int defaultColor = ContextCompat.GetColor(context, Resource.Color.clrTextEnabled);
            // Uses `DefaultAttributeStyle` as the default style resource. The four-argument
            // overload takes the caller's `defStyleRes` instead.
            var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.CalendarMonthImage, defStyleAttr, Resource.Style.DefaultAttributeStyle);
            _textColor = typedArray.GetColor(Resource.Styleable.CalendarMonthImage_calendarMonth_textColor, defaultColor);
            Init();
        }

        public CalendarMonthImage(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            int defaultColor = ContextCompat.GetColor(context, Resource.Color.clrTextEnabled);
            var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.CalendarMonthImage, defStyleAttr, defStyleRes);
            _textColor = typedArray.GetColor(Resource.Styleable.CalendarMonthImage_calendarMonth_textColor, defaultColor);
            Init();
        }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java object. It does not run `Init`, so
        /// no image or text child is created.
        /// </summary>
        protected CalendarMonthImage(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Gives the single RelativeLayout child the whole area in local coordinates. For example,
        /// l=10 and r=110 lay the child out from 0 to 100.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var child = GetChildAt(0);

            child.Layout(0, 0, r - l, b - t);
        }

        private void Init()
        {
            var frameLayout = new RelativeLayout(Context);
            var linearLayoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
            frameLayout.LayoutParameters = linearLayoutParams;

            var calendarImage = new ImageView(frameLayout.Context);
            var calendarImageLayoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
            calendarImage.LayoutParameters = calendarImageLayoutParams;
            calendarImage.SetImageResource(Resource.Drawable.ic_calendar_blank);
            frameLayout.AddView(calendarImage);

            _calendarText = new PrirodexTextView(frameLayout.Context);
            var txtCalendarParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            // A 2dp top padding, converted to pixels with the display density, nudges the text
            // down into the body of the calendar icon. At density 3.0 this is 6 px.
            _calendarText.SetPadding(0, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics), 0, 0);
            // Together with the MatchParent size, this keeps the label centred over the image.
            txtCalendarParams.AddRule(LayoutRules.CenterInParent);
            _calendarText.LayoutParameters = txtCalendarParams;

            // Sets a fixed 9dp size so the short month name fits inside the icon.
            _calendarText.SetTextSize(ComplexUnitType.Dip, 9);
            _calendarText.SetTextColor(_textColor);
            // Loads the bold font from the app assets by path each time `Init` runs.
            _calendarText.SetTypeface(Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Bold.ttf"), TypefaceStyle.Bold);

            frameLayout.AddView(_calendarText);

            AddView(frameLayout);
        }

        /// <summary>
        /// Casts by position, so this breaks if `Init` changes the child order. The control reports
        /// the image's current measured size as its own.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            RelativeLayout frameLayout = (RelativeLayout)GetChildAt(0);
            ImageView img = (ImageView)frameLayout.GetChildAt(0);
            PrirodexTextView txt = (PrirodexTextView)frameLayout.GetChildAt(1);

            frameLayout.Measure(img.MeasuredWidth, img.MeasuredHeight);
            SetMeasuredDimension(img.MeasuredWidth, img.MeasuredHeight);
        }

        public DateTime? MonthName
        {
            get => _monthName;
            set
            {
                _monthName = value;

                // A null value keeps the previous label. "MMM" and `ToUpper` follow the current
                // culture, so March in an English culture shows "MAR".
                if (_monthName.HasValue)
                    _calendarText.Text = _monthName.Value.ToString("MMM").ToUpper();
            }
        }
    }
}
