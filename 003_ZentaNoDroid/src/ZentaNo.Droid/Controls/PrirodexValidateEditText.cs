/*
 * A composite input field: a ViewGroup wrapping a RelativeLayout that holds a TextInputLayout with
 * the text box, a 1dp divider line and an error label stacked beneath it. The constructor first
 * reads every setting from the EditTextValidate attributes, with defaults from app resources, and
 * only then builds the child views, because each builder reads those properties. Text changes
 * raise TextChanged and, with real-time validation on, call Validate; losing focus always calls
 * Validate. Validate either shows ErrorText and turns the divider red, or hides the label and
 * restores LineColor. ErrorText is only ever supplied from outside.
 */
using System;
using System.Reflection;
using Android.Annotation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Class = Java.Lang.Class;
using ITextWatcher = Android.Text.ITextWatcher;
using LayoutTransition = Android.Animation.LayoutTransition;
using ReflectionField = System.Reflection.FieldInfo;


namespace ZentaNo.Droid.Controls
{
    [Register("zentano.droid.controls.PrirodexValidateEditText")]
    public class PrirodexValidateEditText : ViewGroup
    {
        /// <summary>
        /// Records whether EditorAction has been subscribed, so the handler is added at most once
        /// and Dispose knows whether to remove it.
        /// </summary>
        private bool _imeActionToken = false;
        private IMvxCommand _imeAction;

        public TextInputLayout TextInputLayoutControl { get; private set; }
        public TextInputEditText EditTextControl { get; private set; }
        public TextView TextViewError { get; private set; }
        public View DividerLine { get; private set; }

        public event EventHandler<EventArgs> TextChanged;

        #region Public Properties

        public string Text
        {
            get => EditTextControl?.Text;
            // The setter needs EditTextControl, which exists once the constructor has run; the
            // getter returns null before then.
            set => EditTextControl.Text = value;
        }
        /// <summary>
        /// The message Validate shows; null or whitespace counts as valid.
        /// </summary>
        public string ErrorText { get; set; }
        public string TextHint { get; set; }
        public float EditTextSize { get; set; }
        public float ErrorTextSize { get; set; }
        public int EditTextTopBottomPadding { get; set; }
        public int EditTextRightPadding { get; set; }
        public bool ShowEditTextRequired { get; set; }
        public bool ShowRealTimeValidation { get; set; }
        public InputTypes InputType { get; set; }
        public bool EnableControl { get; set; }
        public ImeAction ImeOptions { get; set; }
        public Color TextColor { get; set; }
        public Color TextHintColor { get; set; }
        public Color LineColor { get; set; }

        public IMvxCommand ImeAction
        {
            get => _imeAction;
            // Subscribes to EditorAction the first time a non-null command is assigned once the
            // edit text exists. Later assignments only swap the command, which the handler reads
            // on each action.
            set
            {
                _imeAction = value;
                if ((_imeAction != null) && (EditTextControl != null) && (!_imeActionToken))
                {
                    EditTextControl.EditorAction += EditTextControl_EditorAction;
                    _imeActionToken = true;
                }
            }
        }
        #endregion

        #region Constructors

        public PrirodexValidateEditText(Context context) : this(context, null)
        { }

        public PrirodexValidateEditText(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        { }

        public PrirodexValidateEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // Fields must be read before the controls are built, since the builders take sizes,
            // colours, padding and input type from these properties.
            InitialiseFields(attrs, defStyleAttr);
            InitialiseControls();
        }

        private void InitialiseFields(IAttributeSet attrs, int defStyleAttr)
        {
            // These resource values are the defaults for any attribute that the layout or style
            // leaves unset.
            var baseEditTextSize = Resources.GetDimension(Resource.Dimension.edit_text_view_text_size);
            var baseErrorLabelSize = Resources.GetDimension(Resource.Dimension.error_text_view_text_size);
            var baseEditTextPadding = Resources.GetDimensionPixelSize(Resource.Dimension.edit_text_max_top_padding);
            var baseShowRequiredLabel = Resources.GetBoolean(Resource.Boolean.show_input_text_required_label);
            var baseShowRealTimeValidation = Resources.GetBoolean(Resource.Boolean.show_input_text_real_time_validation);
            var baseEnableControl = Resources.GetBoolean(Resource.Boolean.enable_input_text);
            var baseEditTextRightPadding = Resources.GetDimensionPixelSize(Resource.Dimension.edit_text_view_text_right_padding);


            // TEditTextStyle is used as the default style resource when defStyleAttr is 0 or not
            // found in the theme, which covers the one- and two-argument constructors.
            TypedArray arr = Context.ObtainStyledAttributes(attrs, Resource.Styleable.EditTextValidate, defStyleAttr, Resource.Style.TEditTextStyle);

            try
            {
                TextHint = arr.GetString(Resource.Styleable.EditTextValidate_edit_text_hint);
                EditTextSize = arr.GetDimension(Resource.Styleable.EditTextValidate_edit_text_size, baseEditTextSize);
                ErrorTextSize = arr.GetDimension(Resource.Styleable.EditTextValidate_error_text_size, baseErrorLabelSize);
                
                ShowEditTextRequired = arr.GetBoolean(Resource.Styleable.EditTextValidate_show_text_required_label, baseShowRequiredLabel);
                ShowRealTimeValidation = arr.GetBoolean(Resource.Styleable.EditTextValidate_show_real_time_validation, baseShowRealTimeValidation);
                // Defaults to plain text; the stored type reaches the edit text only when
                // EnableControl is true.
                InputType = (InputTypes)arr.GetInt(Resource.Styleable.EditTextValidate_input_type, (int)InputTypes.ClassText);
                EnableControl = arr.GetBoolean(Resource.Styleable.EditTextValidate_enable_control, baseEnableControl);
                EditTextTopBottomPadding = arr.GetDimensionPixelSize(Resource.Styleable.EditTextValidate_edit_text_top_bottom_padding, baseEditTextPadding);
                EditTextRightPadding = arr.GetDimensionPixelSize(Resource.Styleable.EditTextValidate_edit_text_right_padding, baseEditTextRightPadding);

                TextColor = arr.GetColor(Resource.Styleable.EditTextValidate_edit_text_color, ContextCompat.GetColor(Context, Resource.Color.defaultBlack));
                TextHintColor = arr.GetColor(Resource.Styleable.EditTextValidate_edit_text_hint_color, ContextCompat.GetColor(Context, Resource.Color.defaultGrey));
                LineColor = arr.GetColor(Resource.Styleable.EditTextValidate_edit_text_line_color, ContextCompat.GetColor(Context, Resource.Color.defaultBlue));
            }
            finally
            {
                // Recycling in finally returns the array even if one of the reads throws.
                arr.Recycle();
            }
        }
        #endregion

        #region Initialisation

        private void InitialiseControls()
        {
            // The view tree is this ViewGroup, holding one RelativeLayout, which holds the
            // TextInputLayout; OnMeasure and OnLayout depend on exactly this nesting.
            var layout = CreateParentLayout();
            layout.AddView(CreateTextInputLayoutControl());
            AddView(layout);
        }

        private RelativeLayout CreateParentLayout()
        {
            return new RelativeLayout(Context) { LayoutParameters = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent) };
        }

        private TextInputLayout CreateTextInputLayoutControl()
        {
            var layoutParam = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            layoutParam.AddRule(LayoutRules.AlignParentLeft);
            TextInputLayoutControl = new TextInputLayout(Context) { LayoutTransition = new LayoutTransition(), LayoutParameters = layoutParam, };
            SetTextInputLayoutControlColor(TextInputLayoutControl, TextHintColor);
            // Child order is fixed: the edit text at index 0, the divider at 1 and the error label
            // at 2, so the error sits under the line.
            TextInputLayoutControl.AddView(CreateEditText(), 0);
            TextInputLayoutControl.AddView(CreateDivider(), 1);
            TextInputLayoutControl.AddView(CreateErrorTextLabel(), 2);
            return TextInputLayoutControl;
        }

        private EditText CreateEditText()
        {
            // A disabled control gets InputTypes.Null and Enabled false, so it shows text but
            // accepts no input.
            EditTextControl = new TextInputEditText(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent),
                Hint = TextHint,
                Text = Text,
                Background = null,
                InputType = EnableControl ? InputType : InputTypes.Null,
                Enabled = EnableControl
            };

            // Zero left padding puts the text at the same left edge as the divider and error
            // label, which have no padding of their own.
            EditTextControl.SetPadding(0, EditTextTopBottomPadding, EditTextRightPadding, EditTextTopBottomPadding);
            EditTextControl.SetTextSize(ComplexUnitType.Px, EditTextSize);
            EditTextControl.SetTextColor(TextColor);
            EditTextControl.SetHintTextColor(TextHintColor);
            EditTextControl.SetTypeface(Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Regular.ttf"), TypefaceStyle.Normal);
            EditTextControl.TextChanged += EditText_TextChanged;
            EditTextControl.FocusChange += EditText_FocusChange;
            SetCursorColorToTextColor(EditTextControl);

            // The required marker is set as the right-side compound drawable at its intrinsic
            // size.
            if (ShowEditTextRequired)
            {
                EditTextControl.SetCompoundDrawablesWithIntrinsicBounds(null, null, ContextCompat.GetDrawable(Context, Resource.Drawable.ic_action_required_input), null);
            }

            return EditTextControl;
        }

        private View CreateDivider()
		{
			// Height is 1dp converted to pixels; at density 2.0 the line is 2 pixels high.
			DividerLine = new View(Context) { LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics)) };
            DividerLine.SetBackgroundColor(LineColor);
            return DividerLine;
        }

        private TextView CreateErrorTextLabel()
        {
            // Starting as Invisible rather than Gone reserves the label's height, so showing an
            // error later does not shift the layout.
            TextViewError = new PrirodexTextView(Context) { LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent), Visibility = ViewStates.Invisible };
            TextViewError.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.defaultRed));
			TextViewError.SetTextSize(ComplexUnitType.Px, ErrorTextSize);
            return TextViewError;
        }
        #endregion

        private void EditTextControl_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // The command runs for every editor action; the action id is not checked.
            ImeAction?.Execute();
        }

        private void EditText_TextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            // Listeners are told before validation runs, so a handler that updates ErrorText is
            // reflected by the Validate call that follows.
            TextChanged?.Invoke(this, EventArgs.Empty);

            if (ShowRealTimeValidation)
            {
                Validate();
            }
        }

        private void EditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Validation runs whenever focus leaves the field, whether or not real-time validation
            // is on.
            if (!e.HasFocus)
            {
                Validate();
            }
        }


        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Places the single RelativeLayout child over the whole view; with l=10 and r=310, it
            // is 300 pixels wide starting at local x 0.
            var relativeLayout = GetChildAt(0) as RelativeLayout;
            relativeLayout.Layout(0, 0, r - l, b - t);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var relativeLayout = GetChildAt(0) as RelativeLayout;
            var editTextLayout = relativeLayout.GetChildAt(0) as TextInputLayout;

            // The child is measured with unspecified height so it takes its natural height. This
            // view's height then comes from the TextInputLayout's measured height, resolved
            // against the parent's height spec.
            relativeLayout.Measure(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            var editTextMeasuredHeight = editTextLayout.MeasuredHeight;
            SetMeasuredDimension(ResolveSize(relativeLayout.MeasuredWidth, widthMeasureSpec), ResolveSize(editTextMeasuredHeight, heightMeasureSpec));
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are detached only on a managed dispose, and EditorAction only if ImeAction
            // subscribed it.
            if ((disposing) && (EditTextControl != null))
            {
                EditTextControl.FocusChange -= EditText_FocusChange;
                EditTextControl.TextChanged -= EditText_TextChanged;

                if (_imeActionToken)
                {
                    EditTextControl.EditorAction -= EditTextControl_EditorAction;
                }
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// Shows ErrorText under the field or clears the error state, and does nothing before the
        /// error label exists. For example, ErrorText "Required" makes the label visible and the
        /// divider defaultRed, while null or "  " hides the label and returns the divider to
        /// LineColor.
        /// </summary>
        public void Validate()
        {
            if(TextViewError!=null){
                TextViewError.Text = ErrorText.AppendLeadingAsterisk();

                if (string.IsNullOrWhiteSpace(ErrorText))
                {
                    TextViewError.Visibility = ViewStates.Invisible;
                    DividerLine.SetBackgroundColor(LineColor);
                    return;
                }

                TextViewError.Visibility = ViewStates.Visible;
                DividerLine.SetBackgroundColor(new Color(ContextCompat.GetColor(Context, Resource.Color.defaultRed)));
            }

        }
        private static void SetCursorColorToTextColor(EditText editText)
        {
            // Sets TextView's private mCursorDrawableRes field to 0 over JNI; with no cursor
            // drawable resource, the platform draws the cursor in the current text colour.
            IntPtr textViewClass = JNIEnv.FindClass(typeof(TextView));
            IntPtr mCursorDrawableResProperty = JNIEnv.GetFieldID(textViewClass, "mCursorDrawableRes", "I");
            JNIEnv.SetField(editText.Handle, mCursorDrawableResProperty, 0);
        }

        /// <summary>
        /// Uses reflection to reach TextInputLayout's private default and focused text colour
        /// fields and stores a one-entry ColorStateList of textHintColor in both, so the floating
        /// hint keeps that colour whether focused or not. If either field cannot be found or set, a
        /// warning is logged and the library's colours stay.
        /// </summary>
        private static void SetTextInputLayoutControlColor(TextInputLayout textInputLayoutControl, Color textHintColor)
        {
            try
            {   //Change hint Color
                var textInputLayoutClass = Class.FromType(typeof(TextInputLayout));

                var defaultTextColor = textInputLayoutClass.GetDeclaredField("mDefaultTextColor");
                defaultTextColor.Accessible = true;

                defaultTextColor.Set(textInputLayoutControl, new Android.Content.Res.ColorStateList(new int[][] { new int[] { 0 } }, new int[] { textHintColor }));

                var focusedTextColor = textInputLayoutClass.GetDeclaredField("mFocusedTextColor");
                focusedTextColor.Accessible = true;

                focusedTextColor.Set(textInputLayoutControl, new Android.Content.Res.ColorStateList(new int[][] { new int[] { 0 } }, new int[] { textHintColor }));
            }
            catch (Exception e)
            {
                Mvx.Warning("Failed to use reflection to set the hint color :" + e.Message);
            }
        }
    }
}
