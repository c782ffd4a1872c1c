// Stand-in for android.content.res.Resources: the app's resources read from its own files under the app root
// (ANDROID_APP_ROOT, else the folder the program runs from): Resources/values/*.xml for strings, colours,
// dimensions, booleans, integers and arrays, Resources/layout/*.axml for layouts, Resources/menu, Resources/raw.
// A resource id is turned into its name through the app's generated Resource class (ResourceTable).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new Resources();

        private static readonly object _lock = new object();
        private static Dictionary<string, XElement> _values;
        private static readonly Dictionary<string, XDocument> _documents = new Dictionary<string, XDocument>();

        private Resources()
        {
        }

        // The folder holding the app's Resources/, Assets/ and Properties/.
        public static string AppRoot
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("ANDROID_APP_ROOT");
                if (!string.IsNullOrEmpty(root))
                    return root;
                var baseDir = AppContext.BaseDirectory;
                if (Directory.Exists(System.IO.Path.Combine(baseDir, "Resources")))
                    return baseDir;
                var appLocation = ResourceTable.AppAssembly?.Location;
                if (!string.IsNullOrEmpty(appLocation))
                {
                    var appDir = System.IO.Path.GetDirectoryName(appLocation);
                    if (Directory.Exists(System.IO.Path.Combine(appDir, "Resources")))
                        return appDir;
                }
                return baseDir;
            }
        }

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        public string GetString(int id) => Text(Value(id, "string"));

        /// <summary>
        /// Looks only in the values files, so the id of a Resources/color state list file throws
        /// here; Android's getColor gives that list's default colour.
        /// </summary>
        public int GetColor(int id) => ParseColor(Value(id, "color").Value.Trim());

        /// <summary>
        /// Keeps only the default colour (the last item of a state list file), so every state gives
        /// that one colour; Android's list picks a colour for each state.
        /// </summary>
        public ColorStateList GetColorStateList(int id) => new ColorStateList(ColorOf(id));

        public float GetDimension(int id) => ParseDimension(Value(id, "dimen").Value.Trim(), DisplayMetrics);

        /// <summary>
        /// Math.Round rounds halves to even and can give 0 (0.4 gives 0, 2.5 gives 2); Android
        /// rounds halves away from zero and gives any non-zero size at least one pixel.
        /// </summary>
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));

        public bool GetBoolean(int id) => bool.Parse(Value(id, "bool").Value.Trim());

        public int GetInteger(int id) => ParseInt(Value(id, "integer").Value.Trim());

        public Drawable GetDrawable(int id) => Drawable.FromResource(id);

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // defPackage counts only when it is "android"; any other package name is looked up as
            // this app's, where Android would search that package.
            var package = defPackage == "android" ? "android" : null;
            if (ResourceTable.TryParseReference("@" + (name.Contains("/") ? name : defType + "/" + name), out var refPackage, out var kind, out var resName))
                return ResourceTable.GetId(refPackage ?? package, kind, resName);
            return 0;
        }

        public Stream OpenRawResource(int id)
        {
            var name = NameFor(id, "raw");
            var file = FindFile("raw", name);
            if (file == null)
                throw new NotFoundException("Raw resource not found: raw/" + name);
            return File.OpenRead(file);
        }

        // --- the app's files ---

        // The parsed layout (or menu, xml) file of a resource id.
        internal static XDocument Document(int id, string kind)
        {
            var name = NameFor(id, kind);
            var file = FindFile(kind, name);
            if (file == null)
                throw new NotFoundException("Resource file not found: " + kind + "/" + name + " under " + System.IO.Path.Combine(AppRoot, "Resources", kind));
            lock (_lock)
            {
                if (!_documents.TryGetValue(file, out var document))
                    _documents[file] = document = XDocument.Load(file);
                return document;
            }
        }

        internal static string NameFor(int id, string kind)
        {
            if (!ResourceTable.TryGetName(id, out _, out var actual, out var name))
                throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " is not in the app's Resource class");
            if (actual != kind && !(kind == "raw" || kind == "xml"))
                throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " is " + actual + "/" + name + ", not a " + kind);
            return name;
        }

        internal static string FindFile(string kind, string name)
        {
            var dir = System.IO.Path.Combine(AppRoot, "Resources", kind);
            if (!Directory.Exists(dir))
                return null;
            return Directory.EnumerateFiles(dir)
                .FirstOrDefault(f => string.Equals(System.IO.Path.GetFileNameWithoutExtension(f).Replace('.', '_'), name, StringComparison.OrdinalIgnoreCase));
        }

        // The values element (<string>, <color>, <dimen>, ...) of a resource id.
        internal static XElement Value(int id, string kind)
        {
            if (!ResourceTable.TryGetName(id, out var package, out var actual, out var name))
                throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " is not in the app's Resource class");
            var value = FindValue(package, (kind == "array" && actual != "array") || (kind == "string" && actual != "string") ? actual : kind, name);
            if (value == null)
                throw new NotFoundException(kind + " resource '" + name + "' (ID #0x" + id.ToString("x") + ") is not in " + System.IO.Path.Combine(AppRoot, "Resources", "values"));
            return value;
        }

        internal static XElement FindValue(string package, string kind, string name)
        {
            if (package == "android")
                return FrameworkValues.Find(kind, name);
            var values = LoadValues();
            values.TryGetValue(ResourceTable.Key(null, kind, name), out var element);
            return element;
        }

        // Follows "@kind/name" references to the final element; a literal is wrapped in an element of its own.
        internal static XElement Resolve(string text, string kind)
        {
            for (var depth = 0; depth < 10; depth++)
            {
                if (!ResourceTable.TryParseReference(text, out var package, out var refKind, out var name))
                    return new XElement(kind, text);
                var element = FindValue(package, refKind, name);
                if (element == null)
                    throw new NotFoundException("Resource " + text + " is not in the app's values");
                if (!element.HasElements && element.Value.Trim().StartsWith("@"))
                {
                    text = element.Value.Trim();
                    continue;
                }
                return element;
            }
            throw new NotFoundException("Resource reference loop at " + text);
        }

        // The text of a value attribute as written in a layout ("@string/x" resolved, a literal as it is).
        internal static string ResolveText(string text)
        {
            if (text == null || !text.StartsWith("@"))
                return text;
            return Text(Resolve(text, "string"));
        }

        internal static int ColorOf(int id)
        {
            if (!ResourceTable.TryGetName(id, out var package, out var kind, out var name))
                throw new NotFoundException("Resource ID #0x" + id.ToString("x") + " is not in the app's Resource class");
            var element = FindValue(package, "color", name);
            if (element != null)
                return ParseColor(element.Value.Trim());
            var file = FindFile("color", name);
            if (file == null)
                throw new NotFoundException("color resource '" + name + "' is not in the app's values or Resources/color");
            // A colour state list: its last item is the default colour.
            var android = XNamespace.Get("http://schemas.android.com/apk/res/android");
            var item = XDocument.Load(file).Root?.Elements("item").LastOrDefault();
            return ParseColor((string)item?.Attribute(android + "color") ?? "#000000");
        }

        internal static int ParseColor(string text)
        {
            if (text.StartsWith("@"))
                return ParseColor(Resolve(text, "color").Value.Trim());
            return Color.ParseColor(text).ToArgb();
        }

        internal static float ParseDimension(string text, DisplayMetrics metrics)
        {
            if (text.StartsWith("@"))
                text = Resolve(text, "dimen").Value.Trim();
            var match = Regex.Match(text, @"^(-?[0-9]*\.?[0-9]+)\s*([a-z]*)$");
            if (!match.Success)
                throw new NotFoundException("Not a dimension: " + text);
            var number = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            // Any other or missing unit, px included, gives the bare number, so "12" and "12foo"
            // both give 12; aapt refuses a dimension without a known unit.
            switch (match.Groups[2].Value)
            {
                case "dp":
                case "dip": return number * metrics.Density;
                case "sp": return number * metrics.ScaledDensity;
                case "pt": return number * metrics.Xdpi / 72f;
                case "in": return number * metrics.Xdpi;
                case "mm": return number * metrics.Xdpi / 25.4f;
                default: return number;
            }
        }

        internal static bool ResolveBool(string text)
        {
            if (text.StartsWith("@"))
                text = Resolve(text, "bool").Value.Trim();
            return bool.Parse(text);
        }

        internal static int ParseInt(string text)
        {
            if (text.StartsWith("@"))
                text = Resolve(text, "integer").Value.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return Convert.ToInt32(text.Substring(2), 16);
            return int.Parse(text, CultureInfo.InvariantCulture);
        }

        // The text of a <string> element with aapt's rules: surrounding quotes kept literally, whitespace runs folded,
        // backslash escapes decoded.
        internal static string Text(XElement element)
        {
            var raw = element.Value;
            var builder = new StringBuilder();
            var quoted = false;
            var lastSpace = false;
            for (var i = 0; i < raw.Length; i++)
            {
                var c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    var next = raw[++i];
                    switch (next)
                    {
                        case 'n': builder.Append('\n'); break;
                        case 't': builder.Append('\t'); break;
                        case 'u':
                            if (i + 4 < raw.Length && int.TryParse(raw.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var code))
                            {
                                builder.Append((char)code);
                                i += 4;
                            }
                            break;
                        default: builder.Append(next); break;
                    }
                    lastSpace = false;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (!lastSpace)
                        builder.Append(' ');
                    lastSpace = true;
                }
                else
                {
                    builder.Append(c);
                    lastSpace = false;
                }
            }
            return builder.ToString().Trim(' ');
        }

        private static Dictionary<string, XElement> LoadValues()
        {
            lock (_lock)
            {
                if (_values != null)
                    return _values;
                var values = new Dictionary<string, XElement>(StringComparer.Ordinal);
                // Only the unqualified values folder is read, so folders such as values-land or
                // values-de, which Android picks by device configuration, are never used. A name
                // found in two files keeps the one from the later file name, where aapt rejects
                // the duplicate.
                var dir = System.IO.Path.Combine(AppRoot, "Resources", "values");
                if (Directory.Exists(dir))
                {
                    foreach (var file in Directory.EnumerateFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                    {
                        var root = XDocument.Load(file).Root;
                        if (root == null)
                            continue;
                        foreach (var element in root.Elements())
                        {
                            var name = (string)element.Attribute("name");
                            if (name == null)
                                continue;
                            var kind = element.Name.LocalName;
                            switch (kind)
                            {
                                case "item": kind = (string)element.Attribute("type") ?? "item"; break;
                                case "string-array":
                                case "integer-array": kind = "array"; break;
                                case "declare-styleable": kind = "styleable"; break;
                            }
                            values[ResourceTable.Key(null, kind, name)] = element;
                        }
                    }
                }
                _values = values;
                return values;
            }
        }
    }

    // The few framework values ("@android:color/white", ...) that app resources refer to.
    internal static class FrameworkValues
    {
        private static readonly Dictionary<string, string> _colors = new Dictionary<string, string>
        {
            ["white"] = "#ffffffff",
            ["black"] = "#ff000000",
            ["transparent"] = "#00000000",
            ["darkergray"] = "#aaaaaa",
            ["holoblueligh"] = "#ff33b5e5",
            ["holobluedark"] = "#ff0099cc",
            ["holoredlight"] = "#ffff4444",
            ["hologreenlight"] = "#ff99cc00",
        };

        /// <summary>
        /// Only the listed colours are known; any other framework value, of any kind, gives null,
        /// so Value and Resolve throw NotFoundException for it.
        /// </summary>
        public static XElement Find(string kind, string name)
        {
            var key = name.Replace("_", "").ToLowerInvariant();
            if (kind == "color" && _colors.TryGetValue(key, out var color))
                return new XElement("color", color);
            return null;
        }
    }
}
