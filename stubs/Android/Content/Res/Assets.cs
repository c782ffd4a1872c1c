// Stand-in for android.content.res.AssetManager, TypedArray and ColorStateList. Assets are the files of the app's
// Assets/ folder under the app root. A TypedArray reads a styleable's attributes from a layout element's attributes.
using System;
using System.IO;
using Android.Graphics;
using Android.Util;

namespace Android.Content.Res
{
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

        public string GetString(int index)
        {
            var raw = Raw(index);
            return raw == null ? null : Resources.ResolveText(raw);
        }

        public Color GetColor(int index, int defValue)
        {
            var raw = Raw(index);
            return new Color(raw == null ? defValue : Resources.ParseColor(raw));
        }

        public float GetDimension(int index, float defValue)
        {
            var raw = Raw(index);
            return raw == null ? defValue : Resources.ParseDimension(raw, _metrics);
        }

        /// <summary>
        /// Math.Round rounds halves to even and can give 0, so 0.4 gives 0 and 2.5 gives 2; Android
        /// rounds halves away from zero and makes any non-zero size at least one pixel.
        /// </summary>
        public int GetDimensionPixelSize(int index, int defValue)
        {
            var raw = Raw(index);
            return raw == null ? defValue : (int)Math.Round(Resources.ParseDimension(raw, _metrics));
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

        public int GetResourceId(int index, int defValue)
        {
            var raw = Raw(index);
            if (raw == null)
                return defValue;
            var id = ResourceTable.ResolveReference(raw);
            return id == 0 ? defValue : id;
        }

        /// <summary>
        /// Does nothing, so the array stays usable after this call; Android hands it back to a
        /// pool, and it must not be used again.
        /// </summary>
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
    }
}
