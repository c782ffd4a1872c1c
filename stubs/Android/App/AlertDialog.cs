// Stand-in for android.app.AlertDialog: a dialog with a title, a message, an optional view and up to three buttons.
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
    // What an alert dialog shows; shared by the framework's and the support library's AlertDialog.
    internal sealed class AlertContent
    {
        public string Title;
        public string Message;
        public View View;
        public bool Cancelable = true;
        public readonly (string Text, EventHandler<DialogClickEventArgs> Handler)[] Buttons = new (string, EventHandler<DialogClickEventArgs>)[3];

        public const int Positive = -1;
        public const int Negative = -2;
        public const int Neutral = -3;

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
        private readonly AlertContent _content;

        protected AlertDialog(Context context) : this(context, new AlertContent())
        {
        }

        private AlertDialog(Context context, AlertContent content) : base(context)
        {
            _content = content;
        }

        internal AlertContent Content => _content;

        public void SetMessage(string message) => _content.Message = message;

        public override void SetTitle(string title)
        {
            base.SetTitle(title);
            _content.Title = title;
        }

        public Button GetButton(int whichButton) => FindViewById<Button>(whichButton == AlertContent.Positive ? global::Android.Resource.Id.Button1
            : whichButton == AlertContent.Negative ? global::Android.Resource.Id.Button2 : global::Android.Resource.Id.Button3);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _content.Build(this);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly AlertContent _content = new AlertContent();

            public Builder(Context context)
            {
                _context = context;
            }

            public Context Context => _context;

            public Builder SetTitle(string title)
            {
                _content.Title = title;
                return this;
            }

            public Builder SetTitle(int titleId) => SetTitle(_context.GetString(titleId));

            public Builder SetMessage(string message)
            {
                _content.Message = message;
                return this;
            }

            public Builder SetMessage(int messageId) => SetMessage(_context.GetString(messageId));

            public Builder SetView(View view)
            {
                _content.View = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _content.Cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _content.SetButton(AlertContent.Positive, text, handler);
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(_context.GetString(textId), handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _content.SetButton(AlertContent.Negative, text, handler);
                return this;
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(_context.GetString(textId), handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _content.SetButton(AlertContent.Neutral, text, handler);
                return this;
            }

            public AlertDialog Create() => new AlertDialog(_context, _content);

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
