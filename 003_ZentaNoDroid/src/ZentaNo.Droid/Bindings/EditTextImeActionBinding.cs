/*
 * Links a bound command to an edit text's keyboard action key. SetValue stores the command. The
 * EditorAction handler is subscribed in the constructor and removed in Dispose. It runs the
 * command with a null parameter when CanExecute allows; otherwise it leaves the event unhandled.
 */
using System;
using System.Windows.Input;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "ImeAction": runs the bound command when the keyboard's action key (Done, Go, ...) is pressed in the edit text.
    /// </summary>
    public class EditTextImeActionBinding : MvxTargetBinding
    {
        private ICommand _command;

        public EditTextImeActionBinding(EditText view) : base(view)
        {
            view.EditorAction += EditText_EditorAction;
        }

        protected EditText EditText => Target as EditText;

        public override Type TargetType => typeof(ICommand);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            _command = value as ICommand;
        }

        private void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (_command == null || !_command.CanExecute(null))
            {
                // Unhandled leaves the key's default handling to the edit text.
                e.Handled = false;
                return;
            }

            _command.Execute(null);
            // Marked handled, so the edit text's default action for the key does not also run.
            e.Handled = true;
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && EditText != null)
            {
                EditText.EditorAction -= EditText_EditorAction;
            }

            base.Dispose(isDisposing);
        }
    }
}
