// Stand-in for android.text: text that views hold (ICharSequence forms, spannable text whose spans are kept but not
// rendered, the editable text of a field), text watchers and their event arguments, input types and input filters.
using System;
using System.Collections.Generic;
using System.Linq;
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
        TextVariationUri = 16,
        TextVariationEmailAddress = 32,
        TextVariationPersonName = 96,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        NumberVariationPassword = 16,
        TextFlagCapCharacters = 4096,
        TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
        TextFlagAutoCorrect = 32768,
        TextFlagMultiLine = 131072,
        TextFlagNoSuggestions = 524288,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        MaskClass = 15,
        MaskVariation = 4080,
    }

    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
    }

    public interface ISpanned : ICharSequence
    {
    }

    public interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    public interface IEditable : ISpannable
    {
        IEditable Append(string text);

        void Clear();

        IEditable Replace(int st, int en, string text);

        IEditable Insert(int where, string text);
    }

    // Text with spans (colour, underline, typeface): the spans are kept, as a list, for code that reads them.
    public class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly string _text;

        public SpannableString(string source)
        {
            _text = source ?? string.Empty;
        }

        public SpannableString(ICharSequence source) : this(source?.ToString())
        {
        }

        public List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans { get; } = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public int Length() => _text.Length;

        public char CharAt(int index) => _text[index];

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end, flags));

        public override string ToString() => _text;
    }

    public class SpannableStringBuilder : Java.Lang.Object, IEditable
    {
        private readonly System.Text.StringBuilder _text = new System.Text.StringBuilder();

        public SpannableStringBuilder()
        {
        }

        public SpannableStringBuilder(string text)
        {
            _text.Append(text);
        }

        public SpannableStringBuilder(ICharSequence text)
        {
            _text.Append(text?.ToString());
        }

        public List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> Spans { get; } = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public int Length() => _text.Length;

        public char CharAt(int index) => _text[index];

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end, flags));

        public IEditable Append(string text)
        {
            _text.Append(text);
            return this;
        }

        public SpannableStringBuilder Append(ICharSequence text)
        {
            _text.Append(text?.ToString());
            return this;
        }

        public void Clear() => _text.Clear();

        public IEditable Replace(int st, int en, string text)
        {
            _text.Remove(st, en - st).Insert(st, text);
            return this;
        }

        public IEditable Insert(int where, string text)
        {
            _text.Insert(where, text);
            return this;
        }

        public override string ToString() => _text.ToString();
    }

    public interface ITextWatcher : IJavaObject
    {
        void AfterTextChanged(IEditable s);

        void BeforeTextChanged(ICharSequence s, int start, int count, int after);

        void OnTextChanged(ICharSequence s, int start, int before, int count);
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
            return new Java.Lang.String(source.ToString().Substring(start, keep));
        }
    }

    public static class TextUtils
    {
        public enum TruncateAt
        {
            Start = 0,
            Middle = 1,
            End = 2,
            Marquee = 3,
        }

        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);

        public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;
    }

    // Where text would be laid out in lines; the stand-in breaks only at line breaks.
    public class Layout : Java.Lang.Object
    {
        private readonly string _text;

        internal Layout(string text)
        {
            _text = text ?? string.Empty;
        }

        public int LineCount => _text.Split('\n').Length;

        public int GetLineStart(int line) => _text.Split('\n').Take(line).Sum(l => l.Length + 1);

        public int GetLineEnd(int line) => GetLineStart(line) + _text.Split('\n')[line].Length;

        public int GetEllipsisCount(int line) => 0;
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

        public ForegroundColorSpan(int color)
        {
            ForegroundColor = color;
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

    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family)
        {
            Family = family;
        }

        public string Family { get; }

        public override void UpdateMeasureState(Android.Text.TextPaint p)
        {
        }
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
