/*
 * Gives a Button a font loaded from the app's assets, named by the font attribute of the
 * CustomFonts styleable in layout XML. The constructors chain to the three-argument one, which
 * reads that attribute and calls SetCustomFont; SetCustomFont keeps the current style and swaps
 * only the font face, using a bundled default when the name is blank or fails to load.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Platform;

namespace ZentaNo.Droid.Controls
{
    [Register("zentano.droid.controls.TButton")]
    public class TButton : Button
    {
        /// <summary>
        /// Used when the runtime wraps an existing Java instance, so no font is applied here.
        /// </summary>
        protected TButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TButton(Context context) : this(context, null)
        {
        }

        public TButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            var attributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
            var fontName = attributes.GetString(Resource.Styleable.CustomFonts_font);
            SetCustomFont(fontName);
            // Recycle only after GetString has read the value.
            attributes.Recycle();
        }

        public void SetCustomFont(string asset)
        {
            // Keeps any bold or italic style already set; Normal if no typeface exists yet.
            var style = Typeface != null ? Typeface.Style : TypefaceStyle.Normal;
            SetTypeface(GetTypeFace(asset), style);
        }

        private Android.Graphics.Typeface GetTypeFace(string asset)
        {
            if (!string.IsNullOrWhiteSpace(asset))
            {
                try
                {
                    return Typeface.CreateFromAsset(Context.Assets, asset);
                }
                catch (Exception ex)
                {
                    // Logs the error, then falls through to the default font.
                    Mvx.Error("TextView", string.Format("Could not get Typeface: {0} Error: {1}", asset, ex));
                }
            }

            // Reached for a null, blank or failed asset name; this call is not caught, so a
            // missing default throws.
            return Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Regular.ttf");
        }
    }
}
