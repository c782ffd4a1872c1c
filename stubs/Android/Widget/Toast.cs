// Stand-in for android.widget.Toast: a short message. Show records its text with the host (ActivityHost.Toasts) so
// the device stand-in can print it.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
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

        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);

        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);

        public void SetText(string text) => Text = text;

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset)
        {
        }

        public void Show() => Android.App.ActivityHost.ToastMade(Text ?? (View as TextView)?.Text);

        public void Cancel()
        {
        }
    }
}
