/*
 * A CheckBox that loads the regular Prirodex font from the app assets and applies it with normal
 * style when built through the one-, two- or three-argument constructor; the four-argument and
 * JNI-handle constructors leave the inherited typeface.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Binders;
using MvvmCross.Platform;


namespace ZentaNo.Droid.Controls
{
	public class PrirodexCheckBox : CheckBox
	{
		public PrirodexCheckBox(Context context) : this(context, null)
		{
		}

		public PrirodexCheckBox(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		public PrirodexCheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			// The asset path is fixed here; unlike the other Prirodex controls, no CustomFonts
			// attribute is read to override it.
			var tf = Typeface.CreateFromAsset(Context.Assets, "fonts/Prirodex123-Regular.ttf");
			SetTypeface(tf, TypefaceStyle.Normal);
		}

		public PrirodexCheckBox(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		protected PrirodexCheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}



	}
}
