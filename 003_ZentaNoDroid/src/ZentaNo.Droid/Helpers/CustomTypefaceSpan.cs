using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace ZentaNo.Droid.Helpers
{
    /// <summary>
    /// A text span in the given typeface (a font from the app's assets), for a part of a text.
    /// </summary>
    public class CustomTypefaceSpan : MetricAffectingSpan
    {
        private readonly Typeface _typeface;

        public CustomTypefaceSpan(Typeface typeface)
        {
            _typeface = typeface;
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            tp.SetTypeface(_typeface);
        }

        public override void UpdateMeasureState(TextPaint p)
        {
            p.SetTypeface(_typeface);
        }
    }
}
