// Stand-in for the design library's other widgets: TextInputLayout (a field with a floating hint and an error line
// that shows as a text view when set), TextInputEditText, FloatingActionButton, NavigationView, and the coordinator
// containers (CoordinatorLayout, AppBarLayout, CollapsingToolbarLayout), which lay out as frames or stacks.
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
        private string _hint;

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
            _hint = Android.Content.Res.Resources.ResolveText(attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "hint"));
        }

        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public EditText EditText { get; private set; }

        public string Hint
        {
            get => _hint ?? EditText?.Hint;
            set => _hint = value;
        }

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

        public bool ErrorEnabled { get; set; }

        public bool HintEnabled { get; set; } = true;

        public bool HintAnimationEnabled { get; set; } = true;

        public bool PasswordVisibilityToggleEnabled { get; set; }

        public bool CounterEnabled { get; set; }

        public void SetHintTextAppearance(int resId)
        {
        }

        public void SetErrorTextAppearance(int resId)
        {
        }

        // The field goes above the error line; its hint becomes the layout's.
        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (child is EditText editText && EditText == null)
            {
                EditText = editText;
                if (_hint == null)
                    _hint = editText.Hint;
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

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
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
        public FloatingActionButton(Context context) : base(context)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public void Show() => Visibility = ViewStates.Visible;

        public void Hide() => Visibility = ViewStates.Gone;
    }

    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context) : base(context)
        {
        }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public NavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public IMenu Menu { get; } = new Android.Views.Menu();

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

        public void SetCheckedItem(int id)
        {
        }

        public View GetHeaderView(int index) => GetChildAt(index);

        public View InflateHeaderView(int res)
        {
            var view = LayoutInflater.From(Context).Inflate(res, this, false);
            AddView(view);
            return view;
        }

        // A tap on a menu item of the drawer.
        public bool PerformItemSelected(IMenuItem item)
        {
            var handler = NavigationItemSelected;
            if (handler == null)
                return false;
            var args = new NavigationItemSelectedEventArgs(true, item);
            handler(this, args);
            return args.Handled;
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }

            public IMenuItem MenuItem { get; }
        }
    }

}
