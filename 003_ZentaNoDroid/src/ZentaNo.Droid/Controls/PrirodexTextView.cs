/*
 * A TextView with the Prirodex font handling. The three-argument constructor reads an optional
 * font asset from the CustomFonts attribute, applies it through SetCustomFont and recycles the
 * attribute array. GetTypeFace falls back to the regular Prirodex font when the asset is blank or
 * fails to load. The Register attribute fixes the Java class name, so layouts can declare the view
 * by that name.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform;

using AttributeResource = ZentaNo.Droid.Resource.Styleable;

namespace ZentaNo.Droid.Controls
{
    [Register("zentano.droid.controls.PrirodexTextView")]
    public class PrirodexTextView : TextView
    {
        protected PrirodexTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public PrirodexTextView(Context context) : this(context, null)
        {
        }

        public PrirodexTextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public PrirodexTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            var a = context.ObtainStyledAttributes(attrs, AttributeResource.CustomFonts);
            var asset = a.GetString(AttributeResource.CustomFonts_asset);
            SetCustomFont(asset);
            a.Recycle();
        }

        public void SetCustomFont(string asset)
        {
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
                    // The failure is logged and control drops through to the regular fallback
                    // instead of rethrowing.
                    Mvx.Error("TextView", "Could not get Typeface: {0} Error: {1}", asset, ex);
                }
            }

            return Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Regular.ttf");
        }
    }
}
