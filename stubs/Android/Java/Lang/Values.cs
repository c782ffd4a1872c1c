// Stand-in for Mono.Android's boxed Java values (java.lang.String, Integer, Long, Boolean, Double): plain wrappers of
// the .NET value, compared and printed by that value.
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject
    {
        int Length();

        char CharAt(int index);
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

        public char CharAt(int index) => _value[index];

        public override string ToString() => _value;

        public override bool Equals(object obj) => obj is String other && other._value == _value;

        public override int GetHashCode() => _value.GetHashCode();
    }

    public sealed class Integer : Object
    {
        private readonly int _value;

        public Integer(int value)
        {
            _value = value;
        }

        public int IntValue() => _value;

        public override string ToString() => _value.ToString();

        public override bool Equals(object obj) => obj is Integer other && other._value == _value;

        public override int GetHashCode() => _value;
    }

    public sealed class Long : Object
    {
        private readonly long _value;

        public Long(long value)
        {
            _value = value;
        }

        public long LongValue() => _value;

        public override string ToString() => _value.ToString();

        public override bool Equals(object obj) => obj is Long other && other._value == _value;

        public override int GetHashCode() => _value.GetHashCode();
    }

    public sealed class Boolean : Object
    {
        private readonly bool _value;

        public Boolean(bool value)
        {
            _value = value;
        }

        public bool BooleanValue() => _value;

        public override string ToString() => _value ? "true" : "false";

        public override bool Equals(object obj) => obj is Boolean other && other._value == _value;

        public override int GetHashCode() => _value.GetHashCode();
    }

    public sealed class Double : Object
    {
        private readonly double _value;

        public Double(double value)
        {
            _value = value;
        }

        public double DoubleValue() => _value;

        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);

        public override bool Equals(object obj) => obj is Double other && other._value.Equals(_value);

        public override int GetHashCode() => _value.GetHashCode();
    }
}

namespace Java.Lang
{
    public sealed class StringBuilder : Object, ICharSequence
    {
        private readonly System.Text.StringBuilder _builder;

        public StringBuilder()
        {
            _builder = new System.Text.StringBuilder();
        }

        public StringBuilder(string str)
        {
            _builder = new System.Text.StringBuilder(str);
        }

        public StringBuilder(ICharSequence seq) : this(seq?.ToString())
        {
        }

        public int Length() => _builder.Length;

        public char CharAt(int index) => _builder[index];

        public StringBuilder Append(string str)
        {
            _builder.Append(str);
            return this;
        }

        public StringBuilder Append(ICharSequence seq) => Append(seq?.ToString());

        public StringBuilder Insert(int offset, string str)
        {
            _builder.Insert(offset, str);
            return this;
        }

        public StringBuilder Insert(int offset, ICharSequence seq) => Insert(offset, seq?.ToString());

        public StringBuilder Reverse()
        {
            var chars = _builder.ToString().ToCharArray();
            System.Array.Reverse(chars);
            _builder.Clear().Append(chars);
            return this;
        }

        public override string ToString() => _builder.ToString();
    }
}
