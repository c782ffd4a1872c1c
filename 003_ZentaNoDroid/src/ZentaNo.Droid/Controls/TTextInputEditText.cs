/*
 * A TextInputEditText with the Prirodex font handling. The three-argument constructor reads an
 * optional asset from the CustomFonts attribute, applies it, sets the small font size in pixels,
 * adds 2dp of bottom padding and recycles the attribute array. GetTypeFace logs any load failure
 * and falls back to the regular Prirodex font when the asset is blank or cannot be loaded. Unlike
 * PrirodexEditText, the two-argument constructor passes default style attribute 0.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.Controls
{
    public class TTextInputEditText : TextInputEditText
    {
        protected TTextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TTextInputEditText(Context context) : this(context, null)
        {
        }

        public TTextInputEditText(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TTextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
            var asset = a.GetString(Resource.Styleable.CustomFonts_asset);
            SetCustomFont(asset);
            SetTextSize(Android.Util.ComplexUnitType.Px, Resources.GetDimension(Resource.Dimension.font_small));
            // The extra padding is computed from 2dp; at density 1.5 it adds 3 pixels.
            SetPadding(PaddingLeft, PaddingTop, PaddingRight, PaddingBottom + (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics));
            a.Recycle();
        }



        public void SetCustomFont(string asset)
        {
            // Keeps the current style, or Normal when the view has no typeface yet, so only the
            // font file changes.
            var style = Typeface?.Style ?? TypefaceStyle.Normal;
            SetTypeface(GetTypeFace(asset), style);
        }

        private Typeface GetTypeFace(string asset)
        {
            if (!string.IsNullOrWhiteSpace(asset))
            {
                try
                {
                    return Typeface.CreateFromAsset(Context.Assets, asset);
                }
                catch (Exception ex)
                {
                    Mvx.Error("Could not get Typeface: {0} Error: {1}", asset, ex);
                }
            }

            return Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Regular.ttf");
        }
    }
}
