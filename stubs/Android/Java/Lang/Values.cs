// Stand-in for Mono.Android's Java text and value types: java.lang.String (a plain wrapper of the .NET string, compared
// and printed by it), StringBuilder, and Long (only as a type the binding code names).
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject
    {
        int Length();
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public String(char[] value) : this(new string(value))
        {
        }

        public int Length() => _value.Length;

        public override string ToString() => _value;

        public override bool Equals(object obj) => obj is String other && other._value == _value;

        public override int GetHashCode() => _value.GetHashCode();
    }

    public sealed class Long : Object
    {
    }
}

namespace Java.Lang
{
    public sealed class StringBuilder : Object, ICharSequence
    {
        private readonly System.Text.StringBuilder _builder;

        public StringBuilder(string str)
        {
            _builder = new System.Text.StringBuilder(str);
        }

        public StringBuilder(ICharSequence seq) : this(seq?.ToString())
        {
        }

        public int Length() => _builder.Length;

        public StringBuilder Insert(int offset, string str)
        {
            _builder.Insert(offset, str);
            return this;
        }

        public StringBuilder Insert(int offset, ICharSequence seq) => Insert(offset, seq?.ToString());

        public override string ToString() => _builder.ToString();
    }
}
