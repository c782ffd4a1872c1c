// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Target): "Bitmap" of an image view (SetImageBitmap).
using System;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Binding.Droid.Target
{
    public class MvxImageViewBitmapTargetBinding : MvxConvertingTargetBinding
    {
        public MvxImageViewBitmapTargetBinding(ImageView view) : base(view)
        {
        }

        public override Type TargetType => typeof(Bitmap);

        protected override void SetValueImpl(object target, object value)
        {
            ((ImageView)target).SetImageBitmap((Bitmap)value);
        }
    }
}
