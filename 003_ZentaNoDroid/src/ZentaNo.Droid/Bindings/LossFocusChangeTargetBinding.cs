using Android.Widget;

namespace ZentaNo.Droid.Bindings
{
    /// <summary>
    /// "LossFocusChange": runs the bound command when the edit text loses focus.
    /// </summary>
    public class LossFocusChangeTargetBinding : FocusChangeActionBinding
    {
        public LossFocusChangeTargetBinding(EditText view) : base(view)
        {
        }

        protected override void OnFocusChange(bool hasFocus)
        {
            if (!hasFocus && Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }
}
