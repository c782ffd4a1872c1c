// Stand-in for the support library's ContextCompat: resources read the same way as through the context.
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id);

        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);

        public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);
    }
}
