/*
 * A form field that stacks a label, an MvvmCross spinner, a 1dp divider and an error label inside
 * one RelativeLayout. The constructors must call `InitialiseFields` before `InitialiseControls`.
 * The controls read `TextHint`, `ErrorTextSize` and the template ids as they are created.
 * Assigning `ItemsSource` inserts a placeholder item titled with the hint at the top of the list.
 * `Validate` shows or hides the error label from `ErrorText`.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.AppCompat.Widget;
using MvvmCross.Platform;
using ZentaNo.Models;

namespace ZentaNo.Droid.Controls
{
    public class DashboardDropDown : ViewGroup
    {
        public PrirodexTextView TextViewLabel { get; private set; }
        public MvxAppCompatSpinner Spinner { get; private set; }
        public View DividerLine { get; private set; }
        public PrirodexTextView TextViewError { get; private set; }

        /// <summary>
        /// Runtime wrapper constructor. It builds no child controls, so `Spinner` and the label
        /// properties stay null.
        /// </summary>
        protected DashboardDropDown(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public DashboardDropDown(Context context) : this(context, null, 0) { }

        public DashboardDropDown(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public DashboardDropDown(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            InitialiseFields(attrs, defStyleAttr);
            InitialiseControls();
        }

        public DashboardDropDown(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            InitialiseFields(attrs, defStyleAttr);
            InitialiseControls();
        }

        /// <summary>
        /// Defaults come from app resources. Attributes from the XML or from
        /// `DefaultAttributeStyle` override them.
        /// </summary>
        private void InitialiseFields(IAttributeSet attrs, int defStyleAttr)
        {
            var defaultEditTextSize = Resources.GetDimension(Resource.Dimension.edit_text_size);
            var defaultErrorSize = Resources.GetDimension(Resource.Dimension.error_text_size);
            var defaultShowRealTimeValidation = Resources.GetBoolean(Resource.Boolean.textEditControl_showRealTimeValidation);

            // Recycled in the finally block, so the TypedArray is released even if a read throws.
            TypedArray arr = Context.ObtainStyledAttributes(attrs, Resource.Styleable.SpinnerValidate, defStyleAttr, Resource.Style.DefaultAttributeStyle);
            try
            {
                EditTextSize = arr.GetDimension(Resource.Styleable.SpinnerValidate_spinner_textSize, defaultEditTextSize);
                // Null when no hint attribute is set. It becomes both the label text and the
                // placeholder item's title.
                TextHint = arr.GetString(Resource.Styleable.SpinnerValidate_hint);
                ErrorTextSize = arr.GetDimension(Resource.Styleable.SpinnerValidate_errorTextSize, defaultErrorSize);
                ShowRealTimeValidation = arr.GetBoolean(Resource.Styleable.SpinnerValidate_showRealTimeValidation, defaultShowRealTimeValidation);
                // Falls back to the app's default spinner item layouts when no template is given.
                ItemTemplateId = arr.GetResourceId(Resource.Styleable.SpinnerValidate_spinner_item, Resource.Layout.item_spinner_list);
                DropDownItemTemplateId = arr.GetResourceId(Resource.Styleable.SpinnerValidate_spinner_drop_down_item, Resource.Layout.item_spinner_default_drop_down_item);
            }
            finally
            {
                arr.Recycle();
            }
        }

        /// <summary>
        /// Order matters here. Each control after the first is placed below the previous control's
        /// Id, so that control's property must already be set. The child order is also what
        /// `OnMeasure` indexes.
        /// </summary>
        private void InitialiseControls()
        {
            RelativeLayout parentLayout = CreateParentLayout();

            parentLayout.AddView(CreateLabelControl());
            parentLayout.AddView(CreateMvxAppCompatSpinnerControl(TextViewLabel.Id));
            parentLayout.AddView(CreateDivider(Spinner.Id));
            parentLayout.AddView(CreateErrorLabelControl(DividerLine.Id));

            AddView(parentLayout);
        }

        private RelativeLayout CreateParentLayout()
        {
            // Animates changes to the children inside this layout.
            return new RelativeLayout(Context)
            {
                LayoutParameters = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent),
                LayoutTransition = new LayoutTransition()
            };
        }

        private PrirodexTextView CreateLabelControl()
        {
            RelativeLayout.LayoutParams layoutParamsLabel = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            layoutParamsLabel.AddRule(LayoutRules.AlignParentLeft);
            // The fixed Id lets the spinner's Below rule refer to the label. The Ids 22, 33, 44
            // and 55 must stay distinct within this layout.
            TextViewLabel = new PrirodexTextView(Context, null, Resource.Style.PrirodexInputStyle)
            {
                Id = 22,
                LayoutParameters = layoutParamsLabel,
                Text = TextHint
            };
            TextViewLabel.SetTextSize(ComplexUnitType.Dip, 11);
            return TextViewLabel;
        }

        private MvxAppCompatSpinner CreateMvxAppCompatSpinnerControl(int aboveControlId)
        {
            RelativeLayout.LayoutParams layoutParamsSpinner = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layoutParamsSpinner.AddRule(LayoutRules.AlignParentLeft);
            layoutParamsSpinner.AddRule(LayoutRules.Below, aboveControlId);

            Spinner = new MvxAppCompatSpinner(Context, null)
            {
                Id = 33,
                LayoutParameters = layoutParamsSpinner,
                ItemTemplateId = ItemTemplateId,
                DropDownItemTemplateId = DropDownItemTemplateId
            };
            return Spinner;
        }

        private View CreateDivider(int aboveControlId)
        {
            // Divider height is 1dp converted to pixels, for example 3 px at density 3.0.
            RelativeLayout.LayoutParams layoutParamsDivider = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics));
            layoutParamsDivider.AddRule(LayoutRules.AlignParentLeft);
            layoutParamsDivider.AddRule(LayoutRules.Below, aboveControlId);

            DividerLine = new View(Context)
            {
                Id = 44,
                LayoutParameters = layoutParamsDivider
            };
            return DividerLine;
        }

        private PrirodexTextView CreateErrorLabelControl(int aboveControlId)
        {
            RelativeLayout.LayoutParams layoutParamsTextViewError = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            layoutParamsTextViewError.AddRule(LayoutRules.AlignParentLeft);
            layoutParamsTextViewError.AddRule(LayoutRules.Below, aboveControlId);

            // Starts Invisible rather than Gone, so its space is reserved and the field does not
            // change height when an error appears.
            TextViewError = new PrirodexTextView(Context)
            {
                Id = 55,
                LayoutParameters = layoutParamsTextViewError,
                Visibility = ViewStates.Invisible
            };
            TextViewError.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.colorError));
            // Uses Px because `GetDimension` already returned pixels.
            TextViewError.SetTextSize(ComplexUnitType.Px, ErrorTextSize);
            return TextViewError;
        }

        /// <summary>
        /// The single RelativeLayout child fills the whole area in local coordinates.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            RelativeLayout containedView = GetChildAt(0) as RelativeLayout;
            containedView.Layout(0, 0, r - l, b - t);
        }

        /// <summary>
        /// Measures twice. The first pass uses an unspecified height to get each child's natural
        /// height, and those four heights are summed. The second pass uses that total. For example,
        /// 40 + 120 + 3 + 45 gives 208. The reported width is the full size from the width spec.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            RelativeLayout containedView = GetChildAt(0) as RelativeLayout;
            var labelControl = containedView.GetChildAt(0);
            var spinnerControl = containedView.GetChildAt(1);
            var dividerControl = containedView.GetChildAt(2);
            var errorLabelControl = containedView.GetChildAt(3);

            containedView.Measure(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            int totalControlsMeasuredHeight = labelControl.MeasuredHeight;
            totalControlsMeasuredHeight += spinnerControl.MeasuredHeight;
            totalControlsMeasuredHeight += dividerControl.MeasuredHeight;
            totalControlsMeasuredHeight += errorLabelControl.MeasuredHeight;

            containedView.Measure(widthMeasureSpec, totalControlsMeasuredHeight);

            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), totalControlsMeasuredHeight);
        }

        /// <summary>
        /// Modifies the caller's IList in place. When the list is empty or its first item's Id is
        /// not `DEFAULT_VALUE_ID`, a placeholder is inserted at index 0. The placeholder is an
        /// instance of the list's first generic argument, titled `TextHint`. For example, [A, B]
        /// becomes [placeholder, A, B]. Assigning the same list again adds nothing. Enumerables
        /// that are not an IList pass through unchanged.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get => Spinner.ItemsSource;
            set
            {
                if (value is IList list && (list.Count == 0 || (list[0] as DropDownItem)?.Id != DropDownItem.DEFAULT_VALUE_ID))
                {
                    var type = list.GetType().GetGenericArguments();
                    // Requires a generic list whose element type derives from `DropDownItem` and
                    // has a parameterless constructor.
                    var defaultItem = Activator.CreateInstance(type.FirstOrDefault()) as DropDownItem;
                    defaultItem.Id = DropDownItem.DEFAULT_VALUE_ID;
                    defaultItem.Title = TextHint;
                    list.Insert(0, defaultItem);
                }
                Spinner.ItemsSource = value;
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
        /// Call this after setting `ErrorText`. The label text is always updated, but the label is
        /// shown only when `ErrorText` has non-whitespace content.
        /// </summary>
        public void Validate()
        {
            if (TextViewError != null)
            {
                TextViewError.Text = StringExtensions.AppendLeadingAsterisk(ErrorText);

                if (string.IsNullOrWhiteSpace(ErrorText))
                    TextViewError.Visibility = ViewStates.Invisible;
                else
                    TextViewError.Visibility = ViewStates.Visible;
            }
        }
    }
}
