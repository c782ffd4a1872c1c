// Stand-in for android.util: display metrics of the stand-in phone (1080x1920, density 3), unit conversion, the
// attribute set of a layout element, and the log (written to standard error).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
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
                default: return value;
            }
        }
    }

    public interface IAttributeSet : Android.Runtime.IJavaObject
    {
        int AttributeCount { get; }

        string GetAttributeName(int index);

        string GetAttributeValue(int index);

        // The namespace URI of an attribute ("http://schemas.android.com/apk/res/android", ".../res-auto").
        string GetAttributeNamespace(int index);

        // The value of an attribute by namespace URI and name; a null namespace matches any namespace.
        string GetAttributeValue(string namespaceUri, string name);

        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);

        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);

        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);

        float GetAttributeFloatValue(string namespaceUri, string attribute, float defaultValue);

        string IdAttribute { get; }

        string ClassAttribute { get; }

        string StyleAttribute { get; }

        // The element's name as written in the layout ("TextView", "android.support.v7.widget.Toolbar", ...).
        string ElementName { get; }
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

        public int AttributeCount => _attributes.Count;

        public string GetAttributeName(int index) => _attributes[index].Name;

        public string GetAttributeValue(int index) => _attributes[index].Value;

        public string GetAttributeNamespace(int index) => _attributes[index].Namespace;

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

        public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue)
        {
            var value = GetAttributeValue(namespaceUri, attribute);
            return value != null && bool.TryParse(value, out var flag) ? flag : defaultValue;
        }

        public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue)
        {
            var value = GetAttributeValue(namespaceUri, attribute);
            return value != null && int.TryParse(value, out var number) ? number : defaultValue;
        }

        public float GetAttributeFloatValue(string namespaceUri, string attribute, float defaultValue)
        {
            var value = GetAttributeValue(namespaceUri, attribute);
            return value != null && float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number) ? number : defaultValue;
        }

        public string IdAttribute => GetAttributeValue(AndroidNamespace, "id");

        public string ClassAttribute => GetAttributeValue(null, "class");

        public string StyleAttribute => GetAttributeValue(null, "style");
    }

    public static class Log
    {
        public static int Debug(string tag, string msg) => Write("D", tag, msg);

        public static int Info(string tag, string msg) => Write("I", tag, msg);

        public static int Warn(string tag, string msg) => Write("W", tag, msg);

        public static int Error(string tag, string msg) => Write("E", tag, msg);

        public static int Error(string tag, string format, params object[] args) => Write("E", tag, string.Format(format, args));

        public static int Verbose(string tag, string msg) => Write("V", tag, msg);

        private static int Write(string level, string tag, string msg)
        {
            Console.Error.WriteLine(level + "/" + tag + ": " + msg);
            return 0;
        }
    }
}
