// Stand-in for android.text: text that views hold (ICharSequence forms, spannable text whose spans are kept but not
// rendered, the editable text of a field), the text-changed event arguments, input types and input filters.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.Runtime;
using Java.Lang;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationEmailAddress = 32,
        TextVariationPersonName = 96,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        NumberVariationPassword = 16,
        TextFlagCapWords = 8192,
        TextFlagMultiLine = 131072,
        NumberFlagDecimal = 8192,
    }

    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
    }

    public interface ISpanned : ICharSequence
    {
    }

    public interface ISpannable : ISpanned
    {
    }

    public interface IEditable : ISpannable
    {
    }

    // Text with spans (colour, underline, typeface): the spans are kept, as a list, for code that reads them.
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly string _text;

        public SpannableString(string source)
        {
            _text = source ?? string.Empty;
        }

        public int Length() => _text.Length;

        public override string ToString() => _text;
    }

    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        private readonly System.Text.StringBuilder _text = new System.Text.StringBuilder();

        public SpannableStringBuilder(string text)
        {
            _text.Append(text);
        }

        public List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans { get; } = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public int Length() => _text.Length;

        /// <summary>
        /// Spans are only appended to Spans, with no range check, so one outside the text is kept.
        /// Android's SpannableStringBuilder throws IndexOutOfBoundsException for such a range.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end, flags));

        public override string ToString() => _text.ToString();
    }

    public interface ITextWatcher : IJavaObject
    {
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable)
        {
            Editable = editable;
        }

        public IEditable Editable { get; }
    }

    public interface IInputFilter : IJavaObject
    {
        ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    // Keeps at most Max characters.
    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max)
        {
            Max = max;
        }

        public int Max { get; }

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var keep = Max - (dest.Length() - (dend - dstart));
            if (keep <= 0)
                return new Java.Lang.String(string.Empty);
            if (keep >= end - start)
                return null;
            // Unlike Android's LengthFilter, which drops a lone high surrogate at the cut, this
            // can split a surrogate pair. Example: Max 5, dest "abc" with nothing replaced, source
            // "xyz" from 0 to 3 gives keep = 5 - 3 = 2 and returns "xy".
            return new Java.Lang.String(source.ToString().Substring(start, keep));
        }
    }

    // Where text would be laid out in lines; the stand-in breaks only at line breaks.
    public class Layout : Java.Lang.Object
    {
    }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Android.Graphics.Color color)
        {
            ForegroundColor = color.ToArgb();
        }

        public int ForegroundColor { get; }
    }

    public class UnderlineSpan : Java.Lang.Object
    {
    }

    public abstract class MetricAffectingSpan : Java.Lang.Object
    {
        public abstract void UpdateMeasureState(Android.Text.TextPaint p);

        public virtual void UpdateDrawState(Android.Text.TextPaint tp) => UpdateMeasureState(tp);
    }

    public interface ILeadingMarginSpan : IJavaObject
    {
        int GetLeadingMargin(bool first);

        void DrawLeadingMargin(Android.Graphics.Canvas c, Android.Graphics.Paint p, int x, int dir, int top, int baseline, int bottom,
            ICharSequence text, int start, int end, bool first, Android.Text.Layout layout);
    }

    public interface ILeadingMarginSpanLeadingMarginSpan2 : ILeadingMarginSpan
    {
        int LeadingMarginLineCount { get; }
    }
}

namespace Android.Text
{
    public class TextPaint : Android.Graphics.Paint
    {
    }
}
