// Stand-in for android.graphics.Color: an ARGB colour value, as in Xamarin (a struct that converts to and from int).
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public int ToArgb() => _argb;

        public static Color Transparent => new Color(0);

        public static Color Black => new Color(unchecked((int)0xff000000));

        public static Color White => new Color(unchecked((int)0xffffffff));

        public static Color Gray => new Color(unchecked((int)0xff888888));

        public static Color CadetBlue => new Color(unchecked((int)0xff5f9ea0));

        // "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB".
        public static Color ParseColor(string colorString)
        {
            var text = colorString?.Trim() ?? string.Empty;
            // Colour names, which Android's parseColor accepts, throw here. #RGB and #ARGB, which
            // Android rejects, pass here: each digit is doubled, so #f0a gives ffff00aa.
            if (!text.StartsWith("#"))
                throw new ArgumentException("Unknown color: " + colorString);
            var hex = text.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                var expanded = string.Empty;
                foreach (var c in hex)
                    expanded += new string(c, 2);
                hex = expanded;
            }
            if (hex.Length == 6)
                hex = "ff" + hex;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var value))
                throw new ArgumentException("Unknown color: " + colorString);
            return new Color(unchecked((int)value));
        }

        public static implicit operator int(Color color) => color._argb;

        public bool Equals(Color other) => other._argb == _argb;

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => _argb;

        public override string ToString() => "#" + ((uint)_argb).ToString("x8");
    }
}
