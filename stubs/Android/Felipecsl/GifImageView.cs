// Stand-in for Felipecsl.GifImageViewLibrary.GifImageView: an image view that would play an animated GIF. It keeps
// the GIF bytes and whether it is animating; no frames are decoded.
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Felipecsl.GifImageViewLibrary
{
    public class GifImageView : ImageView
    {
        public GifImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public byte[] GifBytes { get; private set; }

        public bool IsAnimating { get; private set; }

        public void SetBytes(byte[] bytes) => GifBytes = bytes;

        public void StartAnimation() => IsAnimating = true;

        public void StopAnimation() => IsAnimating = false;
    }
}
