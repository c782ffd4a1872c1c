/*
 * A RadioButton that applies a font named by the optional asset attribute of the CustomFonts
 * styleable. It uses the regular Prirodex font when the attribute is blank or the file cannot be
 * loaded. The three-argument constructor, reached from the one- and two-argument ones, reads the
 * attribute, calls SetCustomFont and recycles the array. The JNI-handle constructor applies no
 * font.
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
    using AttributeResource = Resource.Styleable;
    public class PrirodexRadioButton : RadioButton
    {
        public PrirodexRadioButton(Context context) : this(context, null)
        {
        }

        public PrirodexRadioButton(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public PrirodexRadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            var a = context.ObtainStyledAttributes(attrs, AttributeResource.CustomFonts);
            var asset = a.GetString(AttributeResource.CustomFonts_asset);
            SetCustomFont(asset);
            a.Recycle();
        }

        protected PrirodexRadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void SetCustomFont(string asset)
        {
            // Keeps the current style, or Normal when no typeface is set yet, so only the font
            // file changes.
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
                    Mvx.Error("TextView", "Could not get Typeface: {0} Error: {1}", asset, ex);
                }
            }

            return Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Regular.ttf");
        }
    }
}
