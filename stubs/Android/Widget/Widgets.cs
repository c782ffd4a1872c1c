// Stand-in for the simple android.widget views: EditText, Button, the checkable buttons (CheckBox, RadioButton, with
// CheckedChange), RadioGroup, ImageView / ImageButton (the image set is recorded) and ProgressBar (values kept,
// clamped to Max).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface ICheckable : IJavaObject
    {
        bool Checked { get; set; }

        void Toggle();
    }

    public class EditText : TextView
    {
        public EditText(Context context) : this(context, null)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "focusable") == null)
                Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        /// <summary>
        /// An index outside the text is clamped to the range 0 to Length(). Android's EditText
        /// throws IndexOutOfBoundsException in that case.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = SelectionEnd = Math.Max(0, Math.Min(index, Length()));
    }

    public class Button : TextView
    {
        public Button(Context context) : this(context, null)
        {
        }

        public Button(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Clickable = true;
            Focusable = true;
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public abstract class CompoundButton : Button, ICheckable
    {
        private bool _checked;
        private bool _broadcasting;

        protected CompoundButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            var isChecked = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "checked");
            if (isChecked != null)
                _checked = Android.Content.Res.Resources.ResolveBool(isChecked);
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                if (_broadcasting)
                    return;
                _broadcasting = true;
                try
                {
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                    (Parent as RadioGroup)?.ChildChecked(this, value);
                }
                finally
                {
                    _broadcasting = false;
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual void Toggle() => Checked = !Checked;

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // A radio button is only checked by a tap, not unchecked.
        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }
    }

    // Keeps one of its radio buttons checked.
    public class RadioGroup : LinearLayout
    {
        private bool _updating;

        /// <summary>
        /// With no android:orientation the group lays its buttons out horizontally here, from
        /// LinearLayout's default, while Android's RadioGroup defaults to vertical.
        /// android:checkedButton is not read, so CheckedRadioButtonId starts at -1 whatever the
        /// layout says.
        /// </summary>
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int CheckedRadioButtonId { get; private set; } = -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void ClearCheck()
        {
            for (var i = 0; i < ChildCount; i++)
            {
                if (GetChildAt(i) is RadioButton button)
                    button.Checked = false;
            }
            SetCheckedId(-1);
        }

        internal void ChildChecked(CompoundButton button, bool isChecked)
        {
            if (_updating || !isChecked)
                return;
            _updating = true;
            try
            {
                for (var i = 0; i < ChildCount; i++)
                {
                    if (GetChildAt(i) is RadioButton other && other != button)
                        other.Checked = false;
                }
            }
            finally
            {
                _updating = false;
            }
            SetCheckedId(button.Id);
        }

        private void SetCheckedId(int id)
        {
            CheckedRadioButtonId = id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            var src = attrs?.GetAttributeValue(XmlAttributeSet.AndroidNamespace, "src");
            if (src != null && src.StartsWith("@"))
                ImageResourceId = Android.Content.Res.ResourceTable.ResolveReference(src);
        }

        // The image resource last set (0 when the image came from a drawable or bitmap) and its name.
        public int ImageResourceId { get; private set; }

        public Drawable Drawable { get; private set; }

        public Bitmap ImageBitmap { get; private set; }

        public virtual void SetImageResource(int resId)
        {
            ImageResourceId = resId;
            Drawable = Drawable.FromResource(resId);
        }

        public virtual void SetImageDrawable(Drawable drawable)
        {
            ImageResourceId = drawable?.ResourceId ?? 0;
            Drawable = drawable;
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            ImageResourceId = 0;
            ImageBitmap = bm;
            Drawable = bm == null ? null : new BitmapDrawable(bm);
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : this(context, null)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Clickable = true;
            Focusable = true;
        }
    }

    public class ProgressBar : View
    {
        private int _progress;
        private int _secondaryProgress;
        private int _max = 100;

        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            const string android = XmlAttributeSet.AndroidNamespace;
            var max = attrs?.GetAttributeValue(android, "max");
            if (max != null)
                _max = Android.Content.Res.Resources.ParseInt(max);
            var progress = attrs?.GetAttributeValue(android, "progress");
            if (progress != null)
                _progress = Android.Content.Res.Resources.ParseInt(progress);
            var indeterminate = attrs?.GetAttributeValue(android, "indeterminate");
            if (indeterminate != null)
                Indeterminate = Android.Content.Res.Resources.ResolveBool(indeterminate);
        }

        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual int Max
        {
            get => _max;
            set
            {
                _max = Math.Max(0, value);
                _progress = Math.Min(_progress, _max);
            }
        }

        public virtual int Progress
        {
            get => _progress;
            set => _progress = Math.Max(0, Math.Min(value, _max));
        }

        public virtual int SecondaryProgress
        {
            get => _secondaryProgress;
            set => _secondaryProgress = Math.Max(0, Math.Min(value, _max));
        }

        public bool Indeterminate { get; set; }

        public Drawable ProgressDrawable { get; set; }
    }
}
