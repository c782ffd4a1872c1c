// Stand-in for android.graphics drawing types: typefaces, paints, canvases, bitmaps, rectangles, paths. Nothing is
// drawn; each object keeps the values it is given so code that reads them back gets them.
using System;
using System.IO;

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public class Typeface : Java.Lang.Object
    {
        private Typeface(string source, TypefaceStyle style)
        {
            Source = source;
            Style = style;
        }

        public static readonly Typeface Default = new Typeface("default", TypefaceStyle.Normal);
        public static readonly Typeface DefaultBold = new Typeface("default", TypefaceStyle.Bold);
        public static readonly Typeface SansSerif = new Typeface("sans-serif", TypefaceStyle.Normal);
        public static readonly Typeface Serif = new Typeface("serif", TypefaceStyle.Normal);
        public static readonly Typeface Monospace = new Typeface("monospace", TypefaceStyle.Normal);

        // Where the typeface came from: an asset path or a family name.
        public string Source { get; }

        public TypefaceStyle Style { get; }

        public bool IsBold => (Style & TypefaceStyle.Bold) != 0;

        public bool IsItalic => (Style & TypefaceStyle.Italic) != 0;

        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path, TypefaceStyle.Normal);

        public static Typeface CreateFromFile(string path) => new Typeface(path, TypefaceStyle.Normal);

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Source ?? "default", style);

        public static Typeface DefaultFromStyle(TypefaceStyle style) => new Typeface("default", style);

        public override string ToString() => Source;
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32,
    }

    public class Paint : Java.Lang.Object
    {
        public enum Style
        {
            Fill = 0,
            Stroke = 1,
            FillAndStroke = 2,
        }

        public enum Cap
        {
            Butt = 0,
            Round = 1,
            Square = 2,
        }

        public enum Align
        {
            Left = 0,
            Center = 1,
            Right = 2,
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

        public Cap StrokeCap { get; set; }

        public float TextSize { get; set; } = 12f;

        public Align TextAlign { get; set; }

        public int Alpha { get; set; } = 255;

        public bool AntiAlias
        {
            get => (Flags & PaintFlags.AntiAlias) != 0;
            set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias;
        }

        public Typeface Typeface { get; set; }

        public Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }

        public void SetStyle(Style style) => _style = style;

        public Style GetStyle() => _style;

        public void SetARGB(int a, int r, int g, int b) => Color = new Color(r, g, b, a);

        // Text width by a plain rule: half the text size a character.
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.5f;

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Set(0, 0, (int)MeasureText(text.Substring(start, end - start)), (int)TextSize);
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        public int Width { get; }

        public int Height { get; }

        public void DrawColor(Color color)
        {
        }

        public void DrawRect(Rect rect, Paint paint)
        {
        }

        public void DrawRect(RectF rect, Paint paint)
        {
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
        {
        }

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
        }

        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint)
        {
        }

        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }

        public void DrawPath(Path path, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
        }

        public int Save() => 1;

        public void Restore()
        {
        }

        public void Rotate(float degrees)
        {
        }

        public void Rotate(float degrees, float px, float py)
        {
        }

        public void Translate(float dx, float dy)
        {
        }

        public void Scale(float sx, float sy)
        {
        }
    }

    public class Path : Java.Lang.Object
    {
        public void MoveTo(float x, float y)
        {
        }

        public void LineTo(float x, float y)
        {
        }

        public void Close()
        {
        }

        public void Reset()
        {
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        public enum Config
        {
            Alpha8 = 1,
            Rgb565 = 3,
            Argb4444 = 4,
            Argb8888 = 5,
        }

        public enum CompressFormat
        {
            Jpeg = 0,
            Png = 1,
            Webp = 2,
        }

        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }

        public bool IsRecycled { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height);

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);

        public bool Compress(CompressFormat format, int quality, Stream stream) => true;

        public void Recycle() => IsRecycled = true;
    }

    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds;
            public int InSampleSize;
            public int OutWidth;
            public int OutHeight;
        }

        // Decoding gives a bitmap of a fixed plain size: the stand-in has no image files.
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap(48, 48);

        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id, Options opts) => new Bitmap(48, 48);

        public static Bitmap DecodeStream(Stream stream) => new Bitmap(48, 48);

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => new Bitmap(48, 48);
    }

    public class Rect : Java.Lang.Object
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Width() => Right - Left;

        public int Height() => Bottom - Top;

        public int CenterX() => (Left + Right) / 2;

        public int CenterY() => (Top + Bottom) / 2;

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public bool Contains(int x, int y) => x >= Left && x < Right && y >= Top && y < Bottom;
    }

    public class RectF : Java.Lang.Object
    {
        public float Left;
        public float Top;
        public float Right;
        public float Bottom;

        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Set(left, top, right, bottom);
        }

        public float Width() => Right - Left;

        public float Height() => Bottom - Top;

        public float CenterX() => (Left + Right) / 2;

        public float CenterY() => (Top + Bottom) / 2;

        public void Set(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;

        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear = 0,
            Src = 1,
            Dst = 2,
            SrcOver = 3,
            SrcIn = 5,
            SrcAtop = 9,
            Multiply = 13,
        }
    }
}
