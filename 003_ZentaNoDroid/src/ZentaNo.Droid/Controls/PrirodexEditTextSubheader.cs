/*
 * An EditText for subheader fields that reads an optional font asset from the CustomFonts
 * attribute and falls back to the bold Prirodex font. It also applies the medium font size, a grey
 * hint colour and 2dp of extra bottom padding. The one- and two-argument constructors flow into
 * the three-argument one, which does all the styling and then recycles the attribute array.
 * SetCustomFont preserves the current style, or Normal when there is no typeface yet, while
 * GetTypeFace picks the font file.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Platform;
using Android.Support.V4.Content;

namespace ZentaNo.Droid.Controls
{
    [Register("zentano.droid.controls.PrirodexEditTextSubheader")]
    public class PrirodexEditTextSubheader : EditText
    {
        protected PrirodexEditTextSubheader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public PrirodexEditTextSubheader(Context context) : this(context, null)
        {
        }

        public PrirodexEditTextSubheader(Context context, IAttributeSet attrs) : this(context, attrs, Resource.Attribute.editTextStyle)
        {
        }

        public PrirodexEditTextSubheader(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
            var asset = a.GetString(Resource.Styleable.CustomFonts_asset);
            SetCustomFont(asset);
            // GetDimension already returns pixels, so the Px unit applies the value without
            // scaling it a second time.
            SetTextSize(Android.Util.ComplexUnitType.Px, Resources.GetDimension(Resource.Dimension.font_medium));
            SetHintTextColor(ContextCompat.GetColorStateList(Context,Resource.Color.defaultGrey));
            SetPadding(PaddingLeft, PaddingTop, PaddingRight, PaddingBottom + (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics));
            a.Recycle();
        }

        public void SetCustomFont(string asset)
        {
            var style = Typeface?.Style ?? TypefaceStyle.Normal;
            SetTypeface(GetTypeFace(asset), style);
        }

        /// <summary>
        /// A blank asset skips loading. A failed load is logged and also ends at the bold fallback,
        /// which is loaded outside the try.
        /// </summary>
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

            return Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Bold.ttf");
        }
    }
}
