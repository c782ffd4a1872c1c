// Stand-in for android.graphics drawing types: typefaces, paints, canvases, bitmaps, rectangles. Nothing is drawn;
// each object keeps the values it is given so code that reads them back gets them.
using System;

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(string source, TypefaceStyle style)
        {
            Source = source;
            Style = style;
        }

        // Where the typeface came from: an asset path or a family name.
        public string Source { get; }

        public TypefaceStyle Style { get; }

        /// <summary>
        /// Any path gives a typeface here without the asset being opened, while Android throws when
        /// the font asset cannot be found.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path, TypefaceStyle.Normal);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Source ?? "default", style);

        public override string ToString() => Source;
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style
        {
            Fill = 0,
            Stroke = 1,
        }

        public enum Align
        {
            Center = 1,
        }

        private Style _style;

        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public PaintFlags Flags { get; set; }

        public Color Color { get; set; } = Color.Black;

        public float StrokeWidth { get; set; }

        public float TextSize { get; set; } = 12f;

        public Align TextAlign { get; set; }

        public Typeface Typeface { get; set; }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }

        public void SetStyle(Style style) => _style = style;
    }

    /// <summary>
    /// Each draw call has an empty body, so nothing is drawn or recorded, and the Paint and RectF
    /// passed in are ignored.
    /// </summary>
    public class Canvas : Java.Lang.Object
    {
        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public class BitmapFactory : Java.Lang.Object
    {
        // Decoding gives a bitmap of a fixed plain size: the stand-in has no image files.
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap(48, 48);
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public RectF(float left, float top, float right, float bottom)
        {
            Set(left, top, right, bottom);
        }

        public void Set(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
