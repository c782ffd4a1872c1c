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

        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            _argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b, (byte)255)
        {
        }

        public Color(int r, int g, int b, int a) : this((byte)r, (byte)g, (byte)b, (byte)a)
        {
        }

        public byte A => (byte)((_argb >> 24) & 0xff);

        public byte R => (byte)((_argb >> 16) & 0xff);

        public byte G => (byte)((_argb >> 8) & 0xff);

        public byte B => (byte)(_argb & 0xff);

        public int ToArgb() => _argb;

        public static Color Transparent => new Color(0);

        public static Color Black => new Color(unchecked((int)0xff000000));

        public static Color White => new Color(unchecked((int)0xffffffff));

        public static Color Gray => new Color(unchecked((int)0xff888888));

        public static Color LightGray => new Color(unchecked((int)0xffcccccc));

        public static Color DarkGray => new Color(unchecked((int)0xff444444));

        public static Color Red => new Color(unchecked((int)0xffff0000));

        public static Color Green => new Color(unchecked((int)0xff00ff00));

        public static Color Blue => new Color(unchecked((int)0xff0000ff));

        public static Color Yellow => new Color(unchecked((int)0xffffff00));

        public static Color CadetBlue => new Color(unchecked((int)0xff5f9ea0));

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        public static int GetAlphaComponent(int color) => (color >> 24) & 0xff;

        public static int GetRedComponent(int color) => (color >> 16) & 0xff;

        public static int GetGreenComponent(int color) => (color >> 8) & 0xff;

        public static int GetBlueComponent(int color) => color & 0xff;

        // "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB".
        public static Color ParseColor(string colorString)
        {
            var text = colorString?.Trim() ?? string.Empty;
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

        public static bool operator ==(Color left, Color right) => left._argb == right._argb;

        public static bool operator !=(Color left, Color right) => left._argb != right._argb;

        public override string ToString() => "#" + ((uint)_argb).ToString("x8");
    }
}
