// Stand-in for android.graphics.drawables: plain records of what a view would show. A drawable resource is a bitmap
// drawable (the app's drawables are images) that remembers its resource id and name.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        private Rect _bounds = new Rect();

        // The resource the drawable was loaded from (0 when made in code) and that resource's name.
        public int ResourceId { get; internal set; }

        public string ResourceName => ResourceId == 0 ? null : ResourceTable.NameOf(ResourceId);

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        public int Alpha { get; set; } = 255;

        public Rect Bounds
        {
            get => _bounds;
            set => _bounds = value;
        }

        public void SetBounds(int left, int top, int right, int bottom) => _bounds = new Rect(left, top, right, bottom);

        public virtual void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }

        public virtual void ClearColorFilter()
        {
        }

        public virtual void Draw(Canvas canvas)
        {
        }

        public Drawable Mutate() => this;

        internal static Drawable FromResource(int id)
        {
            if (id == 0)
                return null;
            return new BitmapDrawable(new Bitmap(48, 48)) { ResourceId = id };
        }

        public override string ToString() => ResourceName ?? GetType().Name;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable()
        {
        }

        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }

        public override string ToString() => Color.ToString();
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public BitmapDrawable(Resources res, Bitmap bitmap) : this(bitmap)
        {
        }

        public Bitmap Bitmap { get; }

        public override int IntrinsicWidth => Bitmap?.Width ?? -1;

        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }

    public class DrawableContainer : Drawable
    {
    }
}
