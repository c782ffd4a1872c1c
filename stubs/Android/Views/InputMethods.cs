// Stand-in for android.view.inputmethod: the soft keyboard. Showing and hiding is recorded (IsKeyboardShown).
using Android.OS;
using Android.Views;

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        Done = 6,
    }

    [System.Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    [System.Flags]
    public enum ShowFlags
    {
        Forced = 2,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        public bool IsKeyboardShown { get; private set; }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            var wasShown = IsKeyboardShown;
            IsKeyboardShown = false;
            return wasShown;
        }

        /// <summary>
        /// Both flags are ignored here; Android uses them to decide how to show or hide the
        /// keyboard.
        /// </summary>
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsKeyboardShown = !IsKeyboardShown;
    }
}
