// Stand-in for android.widget.Toast: a short message. Show records its text with the host (ActivityHost.Toasts) so
// the device stand-in can print it.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
    }

    public class Toast : Java.Lang.Object
    {
        private readonly Context _context;

        public Toast(Context context)
        {
            _context = context;
        }

        public string Text { get; private set; }

        public ToastLength Duration { get; set; }

        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };

        public void Show() => Android.App.ActivityHost.ToastMade(Text ?? (View as TextView)?.Text);
    }
}
