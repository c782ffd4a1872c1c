/*
 * Binds text both ways between the source and a PrirodexValidateEditText. Source text is written
 * through SetValueImpl unless the field already shows it. The TextChanged handler sends the
 * field's current text back. If writing Text raises TextChanged, the skip check keeps the same
 * text from coming straight back. SubscribeToEvents must run before typing is reported, and
 * Dispose unhooks the handler.
 */
using System;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;
using ZentaNo.Droid.Controls;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "Text" of a PrirodexValidateEditText, both ways: the source's text is shown, and what the user types goes back.
    /// </summary>
    public class TValidateEditTextTextTargetBinding : MvxConvertingTargetBinding
    {
        /// <summary>
        /// Keeps TextChanged from being hooked twice and tells Dispose whether there is a handler
        /// to remove.
        /// </summary>
        private bool _subscribed;

        public TValidateEditTextTextTargetBinding(PrirodexValidateEditText textField) : base(textField)
        {
        }

        protected PrirodexValidateEditText TextField => Target as PrirodexValidateEditText;

        public override Type TargetType => typeof(string);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        /// <summary>
        /// Null and empty count as the same text, so a null source leaves an empty field alone.
        /// </summary>
        protected override bool ShouldSkipSetValueForViewSpecificReasons(object target, object value)
        {
            // The same text again would only move the cursor and send the text back.
            return (((PrirodexValidateEditText)target).Text ?? string.Empty) == ((string)value ?? string.Empty);
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((PrirodexValidateEditText)target).Text = (string)value;
        }

        public override void SubscribeToEvents()
        {
            if (TextField == null || _subscribed)
            {
                return;
            }

            TextField.TextChanged += TextField_TextChanged;
            _subscribed = true;
        }

        private void TextField_TextChanged(object sender, EventArgs e)
        {
            // The text is read from the field, because the plain EventArgs carry none.
            FireValueChanged(TextField.Text);
        }

        protected override void Dispose(bool isDisposing)
        {
            // The handler is removed only when disposing managed state and only if it was added.
            if (isDisposing && TextField != null && _subscribed)
            {
                TextField.TextChanged -= TextField_TextChanged;
                _subscribed = false;
            }

            base.Dispose(isDisposing);
        }
    }
}
