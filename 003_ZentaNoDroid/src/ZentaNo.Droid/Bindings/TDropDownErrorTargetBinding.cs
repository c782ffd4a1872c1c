using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using ZentaNo.Droid.Controls;
using ZentaNo.Models;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "Error" of a TDropDown: the validation error of its choice, shown under the drop down (hidden when cleared).
    /// </summary>
    public class TDropDownErrorTargetBinding : MvxTargetBinding
    {
        public TDropDownErrorTargetBinding(TDropDown dropDown) : base(dropDown)
        {
        }

        protected TDropDown DropDown => Target as TDropDown;

        public override Type TargetType => typeof(TValidationError);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            var dropDown = DropDown;
            if (dropDown == null)
            {
                return;
            }

            dropDown.ErrorText = (value as TValidationError)?.Message ?? value as string;
            dropDown.Validate();
        }
    }
}
