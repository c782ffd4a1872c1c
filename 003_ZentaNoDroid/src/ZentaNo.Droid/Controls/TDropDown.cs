/*
 * Builds a labelled drop-down field from a RelativeLayout holding a hint label, an MvvmCross
 * spinner, a 1dp divider and an error label that starts invisible, stacked by Below rules. Styled
 * attributes are read before the controls are created, because creation uses the hint text,
 * colors, template ids and error size. Assigning ItemsSource puts a placeholder DropDownItem
 * titled with the hint at the head of a list that lacks one. Validate shows or hides the error
 * text and recolors the divider to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZentaNo.Models;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;

namespace ZentaNo.Droid.Controls
{
    [Register("zentano.droid.controls.TDropDown")]
    public class TDropDown : ViewGroup
    {
        public PrirodexTextView TextViewLabel { get; private set; }

        public MvxAppCompatSpinner Spinner { get; private set; }

        public View DividerLine { get; private set; }

        public PrirodexTextView TextViewError { get; private set; }

        protected TDropDown(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TDropDown(Context context) : this(context, null)
        {
        }

        public TDropDown(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TDropDown(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // InitialiseFields must run first, because the control builders read TextHint, the
            // colors, the template ids and ErrorTextSize.
            InitialiseFields(attrs, defStyleAttr);
            InitialiseControls();
        }

        public TDropDown(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitialiseFields(attrs, defStyleAttr);
            InitialiseControls();
        }

        private void InitialiseFields(IAttributeSet attrs, int defStyleAttr)
        {
            var defaultEditTextSize = Resources.GetDimension(Resource.Dimension.fontsize_xlarge);
            var defaultErrorTextSize = Resources.GetDimension(Resource.Dimension.fontsize_small);
            var defaultShowRealTimeValidation = Resources.GetBoolean(Resource.Boolean.show_real_time_validation);
            // Values come from the XML attributes first, then the defStyleAttr theme attribute,
            // then the SpinnerValidate style, and finally the resource defaults passed to each
            // getter.
            var attributes = Context.ObtainStyledAttributes(
                attrs, Resource.Styleable.SpinnerValidate, defStyleAttr, Resource.Style.SpinnerValidate);
            try
            {
                EditTextSize = attributes.GetDimension(Resource.Styleable.SpinnerValidate_edittextSize, defaultEditTextSize);
                TextHint = attributes.GetString(Resource.Styleable.SpinnerValidate_textHint);
                ErrorTextSize = attributes.GetDimension(Resource.Styleable.SpinnerValidate_textviewErrorSize, defaultErrorTextSize);
                ShowRealTimeValidation = attributes.GetBoolean(Resource.Styleable.SpinnerValidate_showRealTimeValidation, defaultShowRealTimeValidation);
                ItemTemplateId = attributes.GetResourceId(Resource.Styleable.SpinnerValidate_itemTemplateId, Resource.Layout.custom_spinner_item);
                DropDownItemTemplateId = attributes.GetResourceId(Resource.Styleable.SpinnerValidate_dropDownItemTemplateId, Resource.Layout.custom_spinner_dropdown_item);
                TextHintColor = attributes.GetColor(Resource.Styleable.SpinnerValidate_textHintColor, ContextCompat.GetColor(Context, Resource.Color.grey_h));
                LineColor = attributes.GetColor(Resource.Styleable.SpinnerValidate_lineColor, ContextCompat.GetColor(Context, Resource.Color.grey_e));
                }
            finally
            {
                // The finally block releases the TypedArray even when a read throws.
                attributes.Recycle();
            }
        }

        /// <summary>
        /// Each builder stores its control in a property, and the next builder uses that control's
        /// Id for its Below rule, so the calls must stay in this order.
        /// </summary>
        private void InitialiseControls()
        {
            var parentLayout = CreateParentLayout();

            parentLayout.AddView(CreateLabelControl());
    
            parentLayout.AddView(CreateMvxAppCompatSpinnerControl(TextViewLabel.Id));

            parentLayout.AddView(CreateDivider(Spinner.Id));

            parentLayout.AddView(CreateErrorLabelControl(DividerLine.Id));

            AddView(parentLayout);
        }

        private RelativeLayout CreateParentLayout()
        {
            return new RelativeLayout(Context)
            {
                LayoutParameters = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent),
                LayoutTransition = new Android.Animation.LayoutTransition()
            };
        }

        private PrirodexTextView CreateLabelControl()
        {
            var labelLayoutParams = new RelativeLayout.LayoutParams(
                LayoutParams.MatchParent, LayoutParams.MatchParent);
            labelLayoutParams.AddRule(LayoutRules.AlignParentLeft);

            // The fixed ids 22, 33, 44 and 55 give the Below rules a target; they only need to
            // differ from one another within this RelativeLayout.
            TextViewLabel = new PrirodexTextView(Context, null, Resource.Style.textviewLabelStyle)
            {
                Id = 22,
                LayoutParameters = labelLayoutParams,
                Text = TextHint
            };
            // Sets the label to 11dp, which replaces any text size from textviewLabelStyle.
            TextViewLabel.SetTextSize(ComplexUnitType.Dip, 11);
            TextViewLabel.SetTextColor(TextHintColor);

            return TextViewLabel;
        }

        private MvxAppCompatSpinner CreateMvxAppCompatSpinnerControl(int aboveControlId)
        {
            var spinnerLayoutParams = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            spinnerLayoutParams.AddRule(LayoutRules.AlignParentLeft);
            spinnerLayoutParams.AddRule(LayoutRules.Below, aboveControlId);

            Spinner = new MvxAppCompatSpinner(Context, null)
            {
                Id = 33,
                LayoutParameters = spinnerLayoutParams,
                ItemTemplateId = ItemTemplateId,
                DropDownItemTemplateId = DropDownItemTemplateId
            };

            return Spinner;
        }

        private View CreateDivider(int aboveControlId)
        {
            var dividerLayoutParams = new RelativeLayout.LayoutParams(
                LayoutParams.MatchParent, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics));
            dividerLayoutParams.AddRule(LayoutRules.AlignParentLeft);
            dividerLayoutParams.AddRule(LayoutRules.Below, aboveControlId);

            DividerLine = new View(Context)
            {
                Id = 44,
                LayoutParameters = dividerLayoutParams
            };

            DividerLine.SetBackgroundColor(LineColor);

            return DividerLine;
        }

        private PrirodexTextView CreateErrorLabelControl(int aboveControlId)
        {
            var errorLabelLayoutParams = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            errorLabelLayoutParams.AddRule(LayoutRules.AlignParentLeft);
            errorLabelLayoutParams.AddRule(LayoutRules.Below, aboveControlId);

            // Invisible rather than Gone keeps the error line's height in the measured total, so
            // showing an error does not change the field's height.
            TextViewError = new PrirodexTextView(Context)
            {
                Id = 55,
                LayoutParameters = errorLabelLayoutParams,
                Visibility = ViewStates.Invisible
        };

            TextViewError.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.yellow_a));
            // Pixel units because GetDimension already converted the attribute value to pixels.
            TextViewError.SetTextSize(ComplexUnitType.Px, ErrorTextSize);

            return TextViewError;
        }

        /// <summary>
        /// The RelativeLayout fills the full bounds, translated to local coordinates.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            var rootParentGroup = GetChildAt(0) as RelativeLayout;
            rootParentGroup.Layout(0, 0, r - l, b - t);
        }

        /// <summary>
        /// Measures the root with an unspecified height, then sums the measured heights of the four
        /// stacked children for its own height. Any height constraint from the parent is ignored,
        /// and the width is whatever the root measured.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var rootParentGroup = GetChildAt(0) as RelativeLayout;
            var label = rootParentGroup.GetChildAt(0);
            var spinner = rootParentGroup.GetChildAt(1);
            var divider = rootParentGroup.GetChildAt(2);
            var errorLabel = rootParentGroup.GetChildAt(3);

            rootParentGroup.Measure(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            var totalHeight = label.MeasuredHeight;
            totalHeight += spinner.MeasuredHeight;
            totalHeight += divider.MeasuredHeight;
            totalHeight += errorLabel.MeasuredHeight;
            SetMeasuredDimension(rootParentGroup.MeasuredWidth, totalHeight);
        }

        public IEnumerable ItemsSource
        {
            get { return Spinner.ItemsSource; }
            set {
                // Only an IList gets the placeholder. One is inserted when the list is empty or
                // its first item is not a DropDownItem with DEFAULT_VALUE_ID, so assigning the
                // same list again adds no second one. The placeholder's type is the list's first
                // generic argument, created through its parameterless constructor, and it goes
                // into the caller's own list; [A, B] becomes [hint, A, B].
                var items = value as IList;
                if (items != null)
                {
                    if (items.Count == 0||(items[0] as DropDownItem)?.Id!=DropDownItem.DEFAULT_VALUE_ID)
                    {
                        var arguments = items.GetType().GetGenericArguments();
                        var defaultItem = Activator.CreateInstance(arguments.FirstOrDefault()) as DropDownItem;
                        defaultItem.Id = DropDownItem.DEFAULT_VALUE_ID;
                        defaultItem.Title = TextHint;
                        items.Insert(0, defaultItem);
                    }
                }
                Spinner.ItemsSource = items;
            }
        }

        public int ItemTemplateId { get; set; }

        public int DropDownItemTemplateId { get; set; }

        public Color TextHintColor { get; set; }

        public Color LineColor { get; set; }

        public bool ShowRealTimeValidation { get; set; }

        public float ErrorTextSize { get; set; }

        public float EditTextSize { get; set; }

        public string ErrorText { get; set; }

        public string TextHint { get; set; }

        /// <summary>
        /// ErrorText drives the state: blank text hides the error and restores LineColor on the
        /// divider; otherwise the error shows and the divider takes the same yellow_a as the error
        /// text. The asterisk-prefixed text is assigned before the check, so it is set even when
        /// the label stays hidden.
        /// </summary>
        public void Validate()
        {
            if (TextViewError != null)
            {
                TextViewError.Text = ErrorText.AppendLeadingAsterisk();

                if (string.IsNullOrWhiteSpace(ErrorText))
                {
                    TextViewError.Visibility = ViewStates.Invisible;
                    DividerLine.SetBackgroundColor(LineColor);
                }
                else
                {
                    TextViewError.Visibility = ViewStates.Visible;
                    DividerLine.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.yellow_a)));
                }
            }
        }
    }
}
