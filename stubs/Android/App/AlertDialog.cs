// Stand-in for android.app.AlertDialog (the base of DatePickerDialog): a dialog with a title, a message, an optional
// view and up to three buttons.
// Its content is a real view tree (title android:id/title, message android:id/message, buttons android:id/button1
// positive, button2 negative, button3 neutral), so the host finds and taps the buttons like any view; a button runs
// its handler and dismisses the dialog.
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    // What an alert dialog shows.
    internal sealed class AlertContent
    {
        public string Title;
        public string Message;
        public View View;
        public bool Cancelable = true;
        public readonly (string Text, EventHandler<DialogClickEventArgs> Handler)[] Buttons = new (string, EventHandler<DialogClickEventArgs>)[3];

        public const int Positive = -1;
        public const int Negative = -2;

        public void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler) => Buttons[-which - 1] = (text, handler);

        public void Build(Dialog dialog)
        {
            var context = dialog.Context;
            var root = new LinearLayout(context) { Orientation = Orientation.Vertical };
            if (Title != null)
                root.AddView(new TextView(context) { Id = global::Android.Resource.Id.Title, Text = Title });
            if (Message != null)
                root.AddView(new TextView(context) { Id = global::Android.Resource.Id.Message, Text = Message });
            if (View != null)
                root.AddView(View);
            var ids = new[] { global::Android.Resource.Id.Button1, global::Android.Resource.Id.Button2, global::Android.Resource.Id.Button3 };
            for (var i = 0; i < 3; i++)
            {
                if (Buttons[i].Text == null)
                    continue;
                var which = -i - 1;
                var handler = Buttons[i].Handler;
                var button = new Button(context) { Id = ids[i], Text = Buttons[i].Text };
                button.Click += (sender, e) =>
                {
                    handler?.Invoke(dialog, new DialogClickEventArgs(which));
                    dialog.Dismiss();
                };
                root.AddView(button);
            }
            dialog.SetCancelable(Cancelable);
            dialog.SetContentView(root);
        }
    }

    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context)
        {
        }

        internal AlertContent Content { get; } = new AlertContent();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Content.Build(this);
        }
    }
}
