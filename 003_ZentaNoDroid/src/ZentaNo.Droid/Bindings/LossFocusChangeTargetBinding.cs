using System;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "LossFocusChange": runs the bound command when the edit text loses focus.
    /// </summary>
    public class LossFocusChangeTargetBinding : MvxTargetBinding
    {
        private ICommand _command;

        public LossFocusChangeTargetBinding(EditText view) : base(view)
        {
            view.FocusChange += EditText_FocusChange;
        }

        protected EditText EditText => Target as EditText;

        public override Type TargetType => typeof(ICommand);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            _command = value as ICommand;
        }

        private void EditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus && _command != null && _command.CanExecute(null))
            {
                _command.Execute(null);
            }
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && EditText != null)
            {
                EditText.FocusChange -= EditText_FocusChange;
            }

            base.Dispose(isDisposing);
        }
    }
}
