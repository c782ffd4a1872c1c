using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using ZentaNo.Droid.Controls;
using ZentaNo.Models;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "Error" of a PrirodexValidateEditText: the validation error of its field. A cleared error is hidden at once; a
    /// forced or live error is shown at once, any other when the field loses focus (the control validates then).
    /// </summary>
    public class TValidateEditTextErrorTargetBinding : MvxTargetBinding
    {
        public TValidateEditTextErrorTargetBinding(PrirodexValidateEditText textField) : base(textField)
        {
        }

        protected PrirodexValidateEditText TextField => Target as PrirodexValidateEditText;

        public override Type TargetType => typeof(TValidationError);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            var textField = TextField;
            if (textField == null)
            {
                return;
            }

            var error = value as TValidationError;
            textField.ErrorText = error?.Message ?? value as string;

            if (error == null || error.ForceValidate || error.DoLiveValidation)
            {
                textField.Validate();
            }
        }
    }
}
