// Stand-in for the design library's other widgets: TextInputLayout (a field with an error line that shows as a text
// view when set), TextInputEditText, FloatingActionButton and NavigationView.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    using View = global::Android.Views.View;

    public class TextInputLayout : LinearLayout
    {
        private readonly TextView _errorView;

        public TextInputLayout(Context context) : this(context, null)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Orientation = Orientation.Vertical;
            _errorView = new TextView(context) { Visibility = ViewStates.Gone };
            base.AddView(_errorView, -1, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));
        }

        public EditText EditText { get; private set; }

        public string Error
        {
            get => _errorView.Visibility == ViewStates.Visible ? _errorView.Text : null;
            set
            {
                _errorView.Text = value ?? string.Empty;
                _errorView.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
                if (!string.IsNullOrEmpty(value))
                    ErrorEnabled = true;
            }
        }

        /// <summary>
        /// A plain flag here: turning it off leaves a shown error visible, whereas the real
        /// TextInputLayout hides the error when error display is disabled.
        /// </summary>
        public bool ErrorEnabled { get; set; }

        // The field goes above the error line.
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (child is EditText editText && EditText == null)
            {
                EditText = editText;
                if (index < 0 || index > IndexOfChild(_errorView))
                    index = IndexOfChild(_errorView);
            }
            base.AddView(child, index, @params);
        }
    }

    public class TextInputEditText : Android.Support.V7.Widget.AppCompatEditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
