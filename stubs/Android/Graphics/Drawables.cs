// Stand-in for android.graphics.drawables: plain records of what a view would show. A drawable resource is a bitmap
// drawable (the app's drawables are images) that remembers its resource id and name.
using Android.Content.Res;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        // The resource the drawable was loaded from (0 when made in code) and that resource's name.
        public int ResourceId { get; internal set; }

        public string ResourceName => ResourceId == 0 ? null : ResourceTable.NameOf(ResourceId);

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

        public Bitmap Bitmap { get; }
    }

    public class DrawableContainer : Drawable
    {
    }
}
