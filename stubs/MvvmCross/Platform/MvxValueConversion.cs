// Stand-in for MvvmCross 4.x (MvvmCross.Platform): the value conversions MvvmCross does between bindings, view model
// parameters and strings (its string-to-type parser and the "safe value" steps of its bindings).
using System;
using System.Globalization;

namespace MvvmCross.Platform
{
    internal static class MvxValueConversion
    {
        // The types MvvmCross passes as strings in navigation parameters and bundles.
        public static bool IsSimpleType(Type type)
        {
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            return underlying.IsPrimitive || underlying.IsEnum || underlying == typeof(string)
                   || underlying == typeof(decimal) || underlying == typeof(DateTime) || underlying == typeof(Guid)
                   || underlying == typeof(TimeSpan) || underlying == typeof(DateTimeOffset);
        }

        public static object DefaultOf(Type type)
        {
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
        }

        public static string ToInvariantString(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case DateTime dateTime:
                    return dateTime.ToString("o", CultureInfo.InvariantCulture);
                case DateTimeOffset dateTimeOffset:
                    return dateTimeOffset.ToString("o", CultureInfo.InvariantCulture);
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return value.ToString();
            }
        }

        // Reads a navigation or bundle string as the given type (invariant culture, as written by ToInvariantString).
        public static bool TryParse(string text, Type type, out object result)
        {
            return TryConvert(text, type, CultureInfo.InvariantCulture, out result);
        }

        // Makes the value fit the type: null becomes the type's default, strings are parsed, numbers and enums converted.
        public static bool TryConvert(object value, Type type, CultureInfo culture, out object result)
        {
            result = null;
            if (type == null || type == typeof(object) || type.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }

            if (value == null)
            {
                result = DefaultOf(type);
                return true;
            }

            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying == typeof(string))
            {
                result = value is IFormattable formattable ? formattable.ToString(null, culture) : value.ToString();
                return true;
            }

            var text = value as string;
            if (text != null && text.Length == 0 && underlying != type)
            {
                return true;
            }

            try
            {
                if (underlying.IsEnum)
                {
                    if (text != null)
                    {
                        return Enum.TryParse(underlying, text, true, out result);
                    }

                    if (value is Enum)
                    {
                        // A value of another enum type is matched by name (MvxVisibility.Visible -> Visible).
                        return Enum.TryParse(underlying, value.ToString(), false, out result) && Enum.IsDefined(underlying, result);
                    }

                    result = Enum.ToObject(underlying, value);
                    return true;
                }

                if (text != null)
                {
                    return TryParseText(text, underlying, culture, out result);
                }

                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
                {
                    result = Convert.ChangeType(value, underlying, culture);
                    return true;
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException
                                              || exception is OverflowException || exception is ArgumentException)
            {
                result = null;
            }

            return false;
        }

        // MvvmCross's truth test for visibility and the like: null, false, zero and "" are false.
        public static bool IsTrue(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case bool flag:
                    return flag;
                case string text:
                    return text.Length > 0;
                case IConvertible convertible when value.GetType().IsPrimitive || value is decimal:
                    return convertible.ToDouble(CultureInfo.InvariantCulture) != 0;
                default:
                    return true;
            }
        }

        private static bool TryParseText(string text, Type type, CultureInfo culture, out object result)
        {
            result = null;
            if (type == typeof(Guid))
            {
                Guid guid;
                var parsed = Guid.TryParse(text, out guid);
                result = guid;
                return parsed;
            }

            if (type == typeof(DateTime))
            {
                DateTime dateTime;
                var parsed = DateTime.TryParse(text, culture, DateTimeStyles.RoundtripKind, out dateTime);
                result = dateTime;
                return parsed;
            }

            if (type == typeof(DateTimeOffset))
            {
                DateTimeOffset dateTimeOffset;
                var parsed = DateTimeOffset.TryParse(text, culture, DateTimeStyles.None, out dateTimeOffset);
                result = dateTimeOffset;
                return parsed;
            }

            if (type == typeof(TimeSpan))
            {
                TimeSpan timeSpan;
                var parsed = TimeSpan.TryParse(text, culture, out timeSpan);
                result = timeSpan;
                return parsed;
            }

            if (type == typeof(bool))
            {
                bool flag;
                var parsed = bool.TryParse(text, out flag);
                result = flag;
                return parsed;
            }

            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                result = Convert.ChangeType(text, type, culture);
                return true;
            }

            return false;
        }
    }
}
