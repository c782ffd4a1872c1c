// Stand-in for android.widget.TextView: a view showing text. Setting Text (from code, a binding or the user typing)
// runs the input filters, then raises BeforeTextChanged / TextChanged / AfterTextChanged. The layout's android:text,
// android:hint, android:gravity, android:inputType and android:maxLength are read.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text = string.Empty;
        private ICharSequence _formatted;
        private IInputFilter[] _filters = new IInputFilter[0];
        private bool _settingText;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs == null)
                return;
            const string android = XmlAttributeSet.AndroidNamespace;
            var text = attrs.GetAttributeValue(android, "text");
            if (text != null)
                _text = Android.Content.Res.Resources.ResolveText(text) ?? string.Empty;
            Hint = Android.Content.Res.Resources.ResolveText(attrs.GetAttributeValue(android, "hint"));
            var gravity = attrs.GetAttributeValue(android, "gravity");
            if (gravity != null)
                Gravity = ViewGroup.LayoutParams.ParseGravity(gravity);
            var inputType = attrs.GetAttributeValue(android, "inputType");
            if (inputType != null)
                InputType = ParseInputType(inputType);
            var maxLength = attrs.GetAttributeValue(android, "maxLength");
            if (maxLength != null)
                _filters = new IInputFilter[] { new InputFilterLengthFilter(Android.Content.Res.Resources.ParseInt(maxLength)) };
            var textSize = attrs.GetAttributeValue(android, "textSize");
            if (textSize != null)
                TextSize = Dimension(textSize);
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
        }

        public string Text
        {
            get => _text;
            set => SetText(value, BufferType.Normal);
        }

        public string Hint { get; set; }

        public string Error { get; set; }

        public virtual void SetText(string text, BufferType type) => ApplyText(text ?? string.Empty, null);

        public virtual void SetText(ICharSequence text, BufferType type) => ApplyText(text?.ToString() ?? string.Empty, text);

        public int Length() => _text.Length;

        private void ApplyText(string text, ICharSequence formatted)
        {
            var old = _text;
            // A nested set to the same text, made while the events of an outer set are still
            // running, is dropped here. Android's setText runs its filters and fires its watchers
            // again on every call.
            if (_settingText && text == old)
                return;
            if (_filters.Length > 0 && text != old)
            {
                foreach (var filter in _filters)
                {
                    var filtered = filter.FilterFormatted(new Java.Lang.String(text), 0, text.Length, new SpannableString(string.Empty), 0, 0);
                    if (filtered != null)
                    {
                        text = filtered.ToString();
                        formatted = null;
                    }
                }
            }
            var outer = _settingText;
            _settingText = true;
            try
            {
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, text.Length));
                _text = text;
                _formatted = formatted;
                OnTextChanged(new Java.Lang.String(text), 0, old.Length, text.Length);
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
                var editable = EditableText;
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(editable));
            }
            finally
            {
                _settingText = outer;
            }
            if (old.Length != text.Length)
                RequestLayout();
        }

        protected virtual void OnTextChanged(ICharSequence text, int start, int lengthBefore, int lengthAfter)
        {
        }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        /// <summary>
        /// OnEditorAction raises this event with args that hold only Handled, so the action code
        /// passed in is not carried. Xamarin's EditorActionEventArgs also give the ActionId and the
        /// KeyEvent.
        /// </summary>
        public event EventHandler<EditorActionEventArgs> EditorAction;

        // The keyboard's action key (Done, Go, ...) pressed in the field.
        public virtual void OnEditorAction(Android.Views.InputMethods.ImeAction actionCode) =>
            EditorAction?.Invoke(this, new EditorActionEventArgs());

        // The text as an editable: edits through it set the view's text.
        public IEditable EditableText => new ViewEditable(this);

        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];

        // --- appearance: kept, not drawn ---

        public Color CurrentTextColor { get; private set; } = Color.Black;

        public ColorStateList TextColors { get; private set; }

        public Color CurrentHintTextColor { get; private set; } = Color.Gray;

        public float TextSize { get; set; } = 42f;

        public Typeface Typeface { get; set; }

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;

        public InputTypes InputType { get; set; }

        public int MaxLines { get; set; } = int.MaxValue;

        public int LineHeight => (int)(TextSize * 1.2f);

        public int LineCount => _text.Split('\n').Length;

        public bool TextIsSelectable { get; private set; }

        public Drawable[] CompoundDrawables { get; private set; } = new Drawable[4];

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
            TextColors = ColorStateList.ValueOf(color);
        }

        public void SetTextColor(ColorStateList colors)
        {
            TextColors = colors;
            CurrentTextColor = new Color(colors?.DefaultColor ?? 0);
        }

        public void SetHintTextColor(Color color) => CurrentHintTextColor = color;

        public void SetHintTextColor(ColorStateList colors) => CurrentHintTextColor = new Color(colors?.DefaultColor ?? 0);

        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);

        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);

        public void SetRawInputType(InputTypes type) => InputType = type;

        public void SetTextIsSelectable(bool selectable) => TextIsSelectable = selectable;

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
            CompoundDrawables = new[] { Drawable.FromResource(left), Drawable.FromResource(top), Drawable.FromResource(right), Drawable.FromResource(bottom) };
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            CompoundDrawables = new[] { left, top, right, bottom };
        }

        /// <summary>
        /// Start is always taken as left and end as right. Android swaps them in a right-to-left
        /// layout.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);

        // Wrapped text size: half the text size a character, the line height a line.
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var lines = Math.Min(LineCount, MaxLines);
            var textWidth = 0;
            foreach (var line in _text.Split('\n'))
                textWidth = Math.Max(textWidth, (int)(line.Length * TextSize * 0.5f));
            var width = Math.Max(textWidth + PaddingLeft + PaddingRight, SuggestedMinimumWidth);
            var height = Math.Max(lines * LineHeight + PaddingTop + PaddingBottom, SuggestedMinimumHeight);
            SetMeasuredDimension(ResolveSize(width, widthMeasureSpec), ResolveSize(height, heightMeasureSpec));
        }

        private static InputTypes ParseInputType(string text)
        {
            var type = InputTypes.Null;
            foreach (var part in text.Split('|'))
            {
                switch (part.Trim())
                {
                    case "text": type |= InputTypes.ClassText; break;
                    case "number": type |= InputTypes.ClassNumber; break;
                    case "numberDecimal": type |= InputTypes.ClassNumber | InputTypes.NumberFlagDecimal; break;
                    case "numberPassword": type |= InputTypes.ClassNumber | InputTypes.NumberVariationPassword; break;
                    case "phone": type |= InputTypes.ClassPhone; break;
                    case "textPassword": type |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
                    case "textVisiblePassword": type |= InputTypes.ClassText | InputTypes.TextVariationVisiblePassword; break;
                    case "textEmailAddress": type |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
                    case "textPersonName": type |= InputTypes.ClassText | InputTypes.TextVariationPersonName; break;
                    case "textMultiLine": type |= InputTypes.ClassText | InputTypes.TextFlagMultiLine; break;
                    case "textCapWords": type |= InputTypes.ClassText | InputTypes.TextFlagCapWords; break;
                    case "date":
                    case "datetime": type |= InputTypes.ClassDatetime; break;
                    case "none": break;
                }
            }
            return type;
        }

        public class EditorActionEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }

        private sealed class ViewEditable : Java.Lang.Object, IEditable
        {
            private readonly TextView _view;

            public ViewEditable(TextView view)
            {
                _view = view;
            }

            public int Length() => _view._text.Length;

            public override string ToString() => _view._text;
        }
    }
}
