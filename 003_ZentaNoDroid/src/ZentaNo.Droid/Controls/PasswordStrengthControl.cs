/*
 * A custom Android view group that shows a heading line above four password-rule lines, each
 * restyled by a three-state flag. Init builds one vertical LinearLayout with five text views in a
 * fixed order and adds it as this view's only child. OnMeasure and OnLayout read that child back
 * at index 0, and its text views at indices 0 to 4, so the order in Init must match those indexes.
 * Each of the four nullable bool properties stores its value and calls UpdatePasswordImage to
 * recolor its line: null gives neutral blue with no icon, true gives green with the ic_green_
 * drawable, and false gives light red with the ic_red_close_small drawable.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace ZentaNo.Droid.Controls
{
    public class PasswordStrengthControl : ViewGroup
    {
        private PrirodexTextView _labelErrorTextView;
        private PrirodexTextView _passwordHasOneLetterTextView;
        private PrirodexTextView _passwordHasOneCapitalTextView;
        private PrirodexTextView _passwordHasOneNumberTextView;
        private PrirodexTextView _passwordHasEightCharactersTextView;

        /// <summary>
        /// Null means the rule has not been evaluated yet, which is also the state every line
        /// starts in.
        /// </summary>
        private bool? _passwordHasOneLetter;
        private bool? _passwordHasOneCapital;
        private bool? _passwordHasOneNumber;
        private bool? _passwordHasEightCharacters;

        public PasswordStrengthControl(Context context)
            : this(context, null)
        { }

        public PasswordStrengthControl(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        { }

        public PasswordStrengthControl(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public PasswordStrengthControl(Context context, IAttributeSet attrs, int defStyleAttr,
         int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes) { Init(); }

        /// <summary>
        /// This constructor does not call Init, so no child views are built when the view is
        /// created through this path.
        /// </summary>
        protected PasswordStrengthControl(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

        /// <summary>
        /// The single LinearLayout is given this view's whole area. Subtracting l from r and t from
        /// b turns the parent coordinates into local width and height; for example, l=16 and r=336
        /// give a child width of 320.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            LinearLayout linearLayout = GetChildAt(0) as LinearLayout;
            linearLayout.Layout(0, 0, r - l, b - t);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            LinearLayout linearLayout = (LinearLayout)GetChildAt(0);

            PrirodexTextView errorPasswordTextView = (PrirodexTextView)linearLayout.GetChildAt(0);
            PrirodexTextView hasOneLetterTextView = (PrirodexTextView)linearLayout.GetChildAt(1);
            PrirodexTextView hasOneCapitalTextView = (PrirodexTextView)linearLayout.GetChildAt(2);
            PrirodexTextView hasOneNumberTextView = (PrirodexTextView)linearLayout.GetChildAt(3);
            PrirodexTextView hasEightMinCharactersTextView = (PrirodexTextView)linearLayout.GetChildAt(4);

            // The layout gets the parent's width spec but an unspecified height, so each text view
            // reports its natural height whatever height the parent offers.
            linearLayout.Measure(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));

            // The desired height is the sum of the five text views' measured heights.
            int h = errorPasswordTextView.MeasuredHeight;
            h += hasOneLetterTextView.MeasuredHeight;
            h += hasOneCapitalTextView.MeasuredHeight;
            h += hasOneNumberTextView.MeasuredHeight;
            h += hasEightMinCharactersTextView.MeasuredHeight;

            // ResolveSize keeps the desired size unless the spec limits it. An Exactly spec
            // returns the spec size, and AtMost returns the smaller of the two; for example, a
            // wanted height of 200 under AtMost 150 resolves to 150.
            SetMeasuredDimension(ResolveSize(linearLayout.MeasuredWidth, widthMeasureSpec), ResolveSize(h, heightMeasureSpec));
        }

        private void Init()
        {
            // The vertical orientation stacks the heading and the rule lines top to bottom at the
            // full width.
            LinearLayout linearLayout = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical,
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            };

            _labelErrorTextView = new PrirodexTextView(linearLayout.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                Text = Resources.GetString(Resource.String.password_stance_label)
            };
            // Unit 0 is ComplexUnitType.Px, so the value from GetDimension, which is already in
            // pixels, is applied without being scaled again.
            _labelErrorTextView.SetTextSize(0, Resources.GetDimension(Resource.Dimension.text_size_regular_small));
            // Passing null gives the heading the neutral style. No property updates it later, so
            // it keeps that style.
            UpdatePasswordImage(_labelErrorTextView, null);
            linearLayout.AddView(_labelErrorTextView);

            _passwordHasOneLetterTextView = new PrirodexTextView(linearLayout.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
                {
                    TopMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 10f, Resources.DisplayMetrics)
                },
                Text = Resources.GetString(Resource.String.password_contain_one_character)
            };
            _passwordHasOneLetterTextView.SetTextSize(0, Resources.GetDimension(Resource.Dimension.text_size_regular_small));
            UpdatePasswordImage(_passwordHasOneLetterTextView, null);
            linearLayout.AddView(_passwordHasOneLetterTextView);

            _passwordHasOneCapitalTextView = new PrirodexTextView(linearLayout.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                Text = Resources.GetString(Resource.String.password_contain_one_capital)
            };
            _passwordHasOneCapitalTextView.SetTextSize(0, Resources.GetDimension(Resource.Dimension.text_size_regular_small));
            UpdatePasswordImage(_passwordHasOneCapitalTextView, null);
            linearLayout.AddView(_passwordHasOneCapitalTextView);

            _passwordHasOneNumberTextView = new PrirodexTextView(linearLayout.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                Text = Resources.GetString(Resource.String.password_contain_one_number)
            };
            _passwordHasOneNumberTextView.SetTextSize(0, Resources.GetDimension(Resource.Dimension.text_size_regular_small));
            UpdatePasswordImage(_passwordHasOneNumberTextView, null);
            linearLayout.AddView(_passwordHasOneNumberTextView);

            _passwordHasEightCharactersTextView = new PrirodexTextView(linearLayout.Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                Text = Resources.GetString(Resource.String.password_contain_min_eight_character)
            };
            // This 15dp bottom padding sits inside the last text view, so it is counted in that
            // view's measured height and in the summed height.
            _passwordHasEightCharactersTextView.SetPadding(0, 0, 0,
                (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15f, Resources.DisplayMetrics));
            _passwordHasEightCharactersTextView.SetTextSize(0, Resources.GetDimension(Resource.Dimension.text_size_regular_small));
            UpdatePasswordImage(_passwordHasEightCharactersTextView, null);
            linearLayout.AddView(_passwordHasEightCharactersTextView);

            // The layout must be added before measuring, because OnMeasure and OnLayout fetch it
            // with GetChildAt(0).
            AddView(linearLayout);
        }

        /// <summary>
        /// Setting the property restyles its line at once. The getter returns the last value
        /// assigned, or null if none was set.
        /// </summary>
        public bool? PasswordHasOneLetter
        {
            get { return _passwordHasOneLetter; }
            set
            {
                _passwordHasOneLetter = value;
                UpdatePasswordImage(_passwordHasOneLetterTextView, value);
            }
        }

        public bool? PasswordHasOneCapital
        {
            get { return _passwordHasOneCapital; }
            set
            {
                _passwordHasOneCapital = value;
                UpdatePasswordImage(_passwordHasOneCapitalTextView, value);
            }
        }

        public bool? PasswordHasOneNumber
        {
            get { return _passwordHasOneNumber; }
            set
            {
                _passwordHasOneNumber = value;
                UpdatePasswordImage(_passwordHasOneNumberTextView, value);
            }
        }

        public bool? PasswordHasEightCharacters
        {
            get { return _passwordHasEightCharacters; }
            set
            {
                _passwordHasEightCharacters = value;
                UpdatePasswordImage(_passwordHasEightCharactersTextView, value);
            }
        }

        /// <summary>
        /// The drawable goes in the end slot of the relative compound-drawable call, so it appears
        /// after the text in left-to-right layouts and before it in right-to-left layouts.
        /// </summary>
        private void UpdatePasswordImage(TextView textview, bool? state)
        {
            if (state != null)
            {
                if (state.Value)
                {
                    // Colors come from GetColorStateList, so any state-specific colors defined in
                    // those resources still apply.
                    textview.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.prirodex_green));
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null,
                        ContextCompat.GetDrawable(Context, Resource.Drawable.ic_green_), null);
                }
                else
                {
                    textview.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.prirodex_light_red));
                    textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null,
                        ContextCompat.GetDrawable(Context, Resource.Drawable.ic_red_close_small), null);
                }
            }
            else
            {
                textview.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.prirodex_light_blue));
                // Clearing all four drawable slots removes an icon left by an earlier true or
                // false state.
                textview.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, null, null);
            }
        }
    }
}
