#pragma warning disable 1591


namespace ZentaNo.Droid
{
	public partial class Resource
	{
		public partial class Drawable
		{
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}

			private Drawable() {
			}
		}

		public class Fraction
		{
			static Fraction()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}

			private Fraction() {
			}

			// aapt resource value: 0x7f0f0000
			public const int form_control_input_width = 2131689472;

			// aapt resource value: 0x7f0f0001
			public const int fraction_50 = 2131689473;
		}
	}
}
#pragma warning restore 1591
