// Stand-in for android.content.res.AssetManager, TypedArray and ColorStateList. Assets are the files of the app's
// Assets/ folder under the app root. A TypedArray reads a styleable's attributes from a layout element's attributes.
using System;
using System.IO;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public enum Access
    {
        Unknown = 0,
        Random = 1,
        Streaming = 2,
        Buffer = 3,
    }

    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager App = new AssetManager();

        private AssetManager()
        {
        }

        internal static string PathOf(string fileName) => System.IO.Path.Combine(Resources.AppRoot, "Assets", fileName.TrimStart('/'));

        public Stream Open(string fileName)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }

        public Stream Open(string fileName, Access accessMode) => Open(fileName);

        public string[] List(string path)
        {
            var dir = PathOf(path);
            if (!Directory.Exists(dir))
                return new string[0];
            return Directory.EnumerateFileSystemEntries(dir).Select(System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }
    }

    public class TypedArray : Java.Lang.Object
    {
        private readonly IAttributeSet _set;
        private readonly string[] _names;
        private readonly DisplayMetrics _metrics = Resources.App.DisplayMetrics;

        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            _set = set;
            _names = attrs == null ? new string[0] : ResourceTable.StyleableNames(attrs);
        }

        public int Length() => _names.Length;

        public int IndexCount => Enumerable.Range(0, _names.Length).Count(HasValue);

        public int GetIndex(int at) => Enumerable.Range(0, _names.Length).Where(HasValue).ElementAt(at);

        public bool HasValue(int index) => Raw(index) != null;

        public string GetString(int index)
        {
            var raw = Raw(index);
            return raw == null ? null : Resources.ResolveText(raw);
        }

        public Java.Lang.ICharSequence GetText(int index)
        {
            var text = GetString(index);
            return text == null ? null : new Java.Lang.String(text);
        }

        public Color GetColor(int index, int defValue)
        {
            var raw = Raw(index);
            return new Color(raw == null ? defValue : Resources.ParseColor(raw));
        }

        public Color GetColor(int index, Color defValue) => GetColor(index, defValue.ToArgb());

        public ColorStateList GetColorStateList(int index)
        {
            var raw = Raw(index);
            return raw == null ? null : new ColorStateList(Resources.ParseColor(raw));
        }

        public float GetDimension(int index, float defValue)
        {
            var raw = Raw(index);
            return raw == null ? defValue : Resources.ParseDimension(raw, _metrics);
        }

        public int GetDimensionPixelSize(int index, int defValue)
        {
            var raw = Raw(index);
            return raw == null ? defValue : (int)Math.Round(Resources.ParseDimension(raw, _metrics));
        }

        public int GetDimensionPixelOffset(int index, int defValue)
        {
            var raw = Raw(index);
            return raw == null ? defValue : (int)Resources.ParseDimension(raw, _metrics);
        }

        public bool GetBoolean(int index, bool defValue)
        {
            var raw = Raw(index);
            if (raw == null)
                return defValue;
            if (raw.StartsWith("@"))
                raw = Resources.Resolve(raw, "bool").Value.Trim();
            return bool.Parse(raw);
        }

        public int GetInt(int index, int defValue)
        {
            var raw = Raw(index);
            if (raw == null)
                return defValue;
            if (int.TryParse(raw, out var number))
                return number;
            // An enum or flag attribute written by name has no number here.
            return raw.StartsWith("@") ? Resources.ParseInt(raw) : defValue;
        }

        public int GetInteger(int index, int defValue) => GetInt(index, defValue);

        public float GetFloat(int index, float defValue)
        {
            var raw = Raw(index);
            return raw == null ? defValue : float.Parse(raw, System.Globalization.CultureInfo.InvariantCulture);
        }

        public int GetResourceId(int index, int defValue)
        {
            var raw = Raw(index);
            if (raw == null)
                return defValue;
            var id = ResourceTable.ResolveReference(raw);
            return id == 0 ? defValue : id;
        }

        public Drawable GetDrawable(int index)
        {
            var raw = Raw(index);
            if (raw == null)
                return null;
            if (raw.StartsWith("#"))
                return new ColorDrawable(Color.ParseColor(raw));
            var id = ResourceTable.ResolveReference(raw);
            return id == 0 ? null : Drawable.FromResource(id);
        }

        public void Recycle()
        {
        }

        private string Raw(int index)
        {
            if (_set == null || index < 0 || index >= _names.Length || _names[index] == null)
                return null;
            var name = _names[index];
            if (name.StartsWith("android_", StringComparison.Ordinal))
                return _set.GetAttributeValue(XmlAttributeSet.AndroidNamespace, name.Substring(8));
            return _set.GetAttributeValue(XmlAttributeSet.AutoNamespace, name);
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        private readonly int[][] _states;
        private readonly int[] _colors;

        public ColorStateList(int[][] states, int[] colors)
        {
            _states = states;
            _colors = colors;
        }

        internal ColorStateList(int color) : this(new[] { new int[0] }, new[] { color })
        {
        }

        public int DefaultColor => _colors.Length == 0 ? 0 : _colors[_colors.Length - 1];

        public static ColorStateList ValueOf(Color color) => new ColorStateList(color.ToArgb());

        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (var i = 0; i < _states.Length; i++)
            {
                if (_states[i].All(s => s < 0 ? !stateSet.Contains(-s) : stateSet.Contains(s)))
                    return _colors[i];
            }
            return defaultColor;
        }
    }
}
