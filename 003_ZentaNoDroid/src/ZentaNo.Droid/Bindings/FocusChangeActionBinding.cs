/*
 * Links a bound command to an edit text's focus changes. The constructor subscribes to FocusChange
 * and Dispose unsubscribes. Each event passes the new focus state to the virtual OnFocusChange,
 * which by default checks CanExecute and runs the command with that bool. A subclass can override
 * OnFocusChange to react only to some changes, as LossFocusChangeTargetBinding does for focus
 * loss.
 */
using System;
using System.Windows.Input;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "FocusChange": runs the bound command each time the edit text gains or loses focus (with the new focus state).
    /// </summary>
    public class FocusChangeActionBinding : MvxTargetBinding
    {
        /// <summary>
        /// Protected so that an overriding OnFocusChange uses the same bound command; it is null
        /// until a value is bound or when the bound value is not an ICommand.
        /// </summary>
        protected ICommand Command { get; private set; }

        public FocusChangeActionBinding(EditText view) : base(view)
        {
            view.FocusChange += EditText_FocusChange;
        }

        protected EditText EditText => Target as EditText;

        public override Type TargetType => typeof(ICommand);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            Command = value as ICommand;
        }

        private void EditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            OnFocusChange(e.HasFocus);
        }

        protected virtual void OnFocusChange(bool hasFocus)
        {
            if (Command != null && Command.CanExecute(hasFocus))
            {
                Command.Execute(hasFocus);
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
