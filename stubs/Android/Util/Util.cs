// Stand-in for android.util: display metrics of the stand-in phone (1080x1920, density 3), unit conversion, the
// attribute set of a layout element, and the error log (written to standard error).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// A new DisplayMetrics starts with these fixed values in this stub, whereas Android's
        /// starts with zeros until the system fills it in.
        /// </summary>
        public int WidthPixels = 1080;
        public int HeightPixels = 1920;
        public float Density = 3f;
        public float ScaledDensity = 3f;
        public int DensityDpi = 480;
        public float Xdpi = 480f;
        public float Ydpi = 480f;

        public DisplayMetrics()
        {
        }

        public void SetTo(DisplayMetrics other)
        {
            WidthPixels = other.WidthPixels;
            HeightPixels = other.HeightPixels;
            Density = other.Density;
            ScaledDensity = other.ScaledDensity;
            DensityDpi = other.DensityDpi;
            Xdpi = other.Xdpi;
            Ydpi = other.Ydpi;
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5,
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                // Any other unit returns the value unchanged here, whereas Android's
                // applyDimension returns 0 for a unit it does not know.
                default: return value;
            }
        }
    }

    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        // The value of an attribute by namespace URI and name; a null namespace matches any namespace.
        string GetAttributeValue(string namespaceUri, string name);

        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);

        string ClassAttribute { get; }
    }

    // The attributes of one layout element.
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        public const string AndroidNamespace = "http://schemas.android.com/apk/res/android";
        public const string AutoNamespace = "http://schemas.android.com/apk/res-auto";

        private readonly List<(string Namespace, string Name, string Value)> _attributes;

        public XmlAttributeSet(string elementName, IEnumerable<(string Namespace, string Name, string Value)> attributes)
        {
            ElementName = elementName;
            _attributes = attributes.ToList();
        }

        public string ElementName { get; }

        public string GetAttributeValue(string namespaceUri, string name)
        {
            foreach (var attribute in _attributes)
            {
                if (attribute.Name == name && (namespaceUri == null || attribute.Namespace == namespaceUri
                    || (namespaceUri == AutoNamespace && attribute.Namespace != AndroidNamespace)))
                    return attribute.Value;
            }
            return null;
        }

        public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
        {
            var value = GetAttributeValue(namespaceUri, attribute);
            var id = value == null ? 0 : Android.Content.Res.ResourceTable.ResolveReference(value);
            return id == 0 ? defaultValue : id;
        }

        public string ClassAttribute => GetAttributeValue(null, "class");
    }

    public static class Log
    {
        public static int Error(string tag, string msg) => Write("E", tag, msg);

        private static int Write(string level, string tag, string msg)
        {
            Console.Error.WriteLine(level + "/" + tag + ": " + msg);
            // This always returns 0 here, whereas Android's Log returns the number of bytes
            // written.
            return 0;
        }
    }
}
