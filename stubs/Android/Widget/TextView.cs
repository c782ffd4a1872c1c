// Stand-in for android.widget.TextView: a view showing text. Setting Text (from code, a binding or the user typing)
// runs the input filters, then raises BeforeTextChanged / TextChanged / AfterTextChanged and the text watchers. The
// layout's android:text, android:hint, android:gravity, android:inputType and android:maxLength are read.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text = string.Empty;
        private ICharSequence _formatted;
        private readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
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
            Editable = 2,
        }

        public string Text
        {
            get => _text;
            set => SetText(value, BufferType.Normal);
        }

        // The text with its spans, as last set (a plain string comes back as a Java string).
        public ICharSequence TextFormatted
        {
            get => _formatted ?? new Java.Lang.String(_text);
            set => SetText(value, BufferType.Normal);
        }

        public string Hint { get; set; }

        public ICharSequence HintFormatted
        {
            get => Hint == null ? null : new Java.Lang.String(Hint);
            set => Hint = value?.ToString();
        }

        public string Error { get; set; }

        public ICharSequence ErrorFormatted
        {
            get => Error == null ? null : new Java.Lang.String(Error);
            set => Error = value?.ToString();
        }

        public void SetError(string error, Drawable icon) => Error = error;

        public virtual void SetText(string text, BufferType type) => ApplyText(text ?? string.Empty, null);

        public virtual void SetText(ICharSequence text, BufferType type) => ApplyText(text?.ToString() ?? string.Empty, text);

        public void SetText(int resid) => SetText(Resources.GetString(resid), BufferType.Normal);

        public void SetText(char[] text, int start, int len) => SetText(new string(text, start, len), BufferType.Normal);

        public void SetHint(int resid) => Hint = Resources.GetString(resid);

        public void Append(string text) => SetText(_text + text, BufferType.Normal);

        public int Length() => _text.Length;

        private void ApplyText(string text, ICharSequence formatted)
        {
            var old = _text;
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
                foreach (var watcher in _watchers.ToArray())
                    watcher.BeforeTextChanged(new Java.Lang.String(old), 0, old.Length, text.Length);
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, 0, old.Length, text.Length));
                _text = text;
                _formatted = formatted;
                OnTextChanged(new Java.Lang.String(text), 0, old.Length, text.Length);
                foreach (var watcher in _watchers.ToArray())
                    watcher.OnTextChanged(new Java.Lang.String(text), 0, old.Length, text.Length);
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
                var editable = EditableText;
                foreach (var watcher in _watchers.ToArray())
                    watcher.AfterTextChanged(editable);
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

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);

        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

        // The text as an editable: edits through it set the view's text.
        public IEditable EditableText => new ViewEditable(this);

        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];

        public IInputFilter[] GetFilters() => _filters;

        // The keyboard's action key (Done, Next, Go, ...): raises EditorAction; unhandled Next moves focus on.
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            var handler = EditorAction;
            if (handler != null)
            {
                var args = new EditorActionEventArgs(true, actionCode, null);
                handler(this, args);
                if (args.Handled)
                    return;
            }
            if (actionCode == ImeAction.Done)
                ClearFocus();
        }

        // --- appearance: kept, not drawn ---

        public Color CurrentTextColor { get; private set; } = Color.Black;

        public ColorStateList TextColors { get; private set; }

        public Color CurrentHintTextColor { get; private set; } = Color.Gray;

        public float TextSize { get; set; } = 42f;

        public Typeface Typeface { get; set; }

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;

        public InputTypes InputType { get; set; }

        public ImeAction ImeOptions { get; set; }

        public int MaxLines { get; set; } = int.MaxValue;

        public int LineHeight => (int)(TextSize * 1.2f);

        public int LineCount => _text.Split('\n').Length;

        public Layout Layout => new Layout(_text);

        public TextUtils.TruncateAt Ellipsize { get; set; }

        public bool AllCaps { get; private set; }

        public PaintFlags PaintFlags { get; set; }

        public TextPaint Paint { get; } = new TextPaint();

        public IMovementMethod MovementMethod { get; set; }

        public ITransformationMethod TransformationMethod { get; set; }

        public IKeyListener KeyListener { get; set; }

        public bool TextIsSelectable { get; private set; }

        public int CompoundDrawablePadding { get; set; }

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

        public void SetLinkTextColor(Color color)
        {
        }

        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);

        public virtual void SetTypeface(Typeface tf) => Typeface = tf;

        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);

        public void SetTextAppearance(Context context, int resId)
        {
        }

        public void SetTextAppearance(int resId)
        {
        }

        public void SetRawInputType(InputTypes type) => InputType = type;

        public void SetImeActionLabel(ICharSequence label, ImeAction actionId) => ImeOptions = actionId;

        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        public void SetLines(int lines) => MaxLines = lines;

        public void SetSingleLine() => MaxLines = 1;

        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;

        public void SetLineSpacing(float add, float mult)
        {
        }

        public void SetShadowLayer(float radius, float dx, float dy, Color color)
        {
        }

        public void SetTextIsSelectable(bool selectable) => TextIsSelectable = selectable;

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
            CompoundDrawables = new[] { Drawable.FromResource(left), Drawable.FromResource(top), Drawable.FromResource(right), Drawable.FromResource(bottom) };
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            CompoundDrawables = new[] { left, top, right, bottom };
        }

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom) => SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => SetCompoundDrawablesWithIntrinsicBounds(start, top, end, bottom);

        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom) => SetCompoundDrawablesWithIntrinsicBounds(left, top, right, bottom);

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
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }

            public KeyEvent Event { get; }
        }

        private sealed class ViewEditable : Java.Lang.Object, IEditable
        {
            private readonly TextView _view;

            public ViewEditable(TextView view)
            {
                _view = view;
            }

            public int Length() => _view._text.Length;

            public char CharAt(int index) => _view._text[index];

            public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
            {
            }

            public IEditable Append(string text)
            {
                _view.Text = _view._text + text;
                return this;
            }

            public void Clear() => _view.Text = string.Empty;

            public IEditable Replace(int st, int en, string text)
            {
                _view.Text = _view._text.Remove(st, en - st).Insert(st, text);
                return this;
            }

            public IEditable Insert(int where, string text)
            {
                _view.Text = _view._text.Insert(where, text);
                return this;
            }

            public override string ToString() => _view._text;
        }
    }
}
