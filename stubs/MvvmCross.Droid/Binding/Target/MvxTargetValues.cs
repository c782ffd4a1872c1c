// Stand-in for MvvmCross 4.x (MvvmCross.Binding.ExtensionMethods' boolean reading, used by the Droid bindings): the
// truth of a bound value: a bool as it is; null, zero and "" false; any other value true.
using System;
using System.Globalization;

namespace MvvmCross.Binding.Droid.Target
{
    internal static class MvxTargetValues
    {
        public static bool IsTrue(object value)
        {
            if (value == null)
            {
                return false;
            }

            if (value is bool)
            {
                return (bool)value;
            }

            var text = value as string;
            if (text != null)
            {
                return text.Length > 0;
            }

            if (value is IConvertible && !(value is Enum) && !(value is char) && !(value is DateTime))
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
            }

            return true;
        }
    }
}
