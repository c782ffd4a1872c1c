// Stand-in for android.app.Dialog and the dialog interfaces: a window of its own over the activity. Show creates it
// (OnCreate once, then OnStart) and puts it in the host's list of showing dialogs; Dismiss takes it away and raises
// DismissEvent; the back key cancels a cancelable dialog.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    public interface IDialogInterface : IJavaObject
    {
    }

    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private readonly Context _context;
        private Window _window;
        private bool _created;
        private bool _cancelable = true;
        private IDialogInterfaceOnCancelListener _cancelListener;

        public Dialog(Context context) : this(context, 0)
        {
        }

        public Dialog(Context context, int themeResId)
        {
            _context = context;
            ThemeResId = themeResId;
            OwnerActivity = FindActivity(context);
        }

        protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : this(context, 0)
        {
            _cancelable = cancelable;
            _cancelListener = cancelListener;
        }

        protected Dialog(Context context, bool cancelable, EventHandler cancelHandler) : this(context, 0)
        {
            _cancelable = cancelable;
            if (cancelHandler != null)
                CancelEvent += cancelHandler;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Returns the context passed in; Android's Dialog wraps that context in a
        /// ContextThemeWrapper for the dialog theme and returns the wrapper.
        /// </summary>
        public Context Context => _context;

        public int ThemeResId { get; }

        public Activity OwnerActivity { get; set; }

        public Window Window
        {
            get => _window ?? (_window = new Window(_context));
            set => _window = value;
        }

        public bool IsShowing { get; private set; }

        public bool CanceledOnTouchOutside { get; private set; } = true;

        public string Title { get; private set; }

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public event EventHandler ShowEvent;

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        public void SetCancelable(bool flag) => _cancelable = flag;

        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;

        public virtual void Show()
        {
            if (IsShowing)
                return;
            if (!_created)
            {
                _created = true;
                OnCreate(null);
            }
            OnStart();
            IsShowing = true;
            Window.Attach();
            OnAttachedToWindow();
            ActivityHost.DialogShown(this);
            // ShowEvent fires before Show returns in this stub; Android posts its show message, so
            // the listener runs later on the UI thread.
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Hide()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            ActivityHost.DialogDismissed(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                ActivityHost.DialogDismissed(this);
                return;
            }
            IsShowing = false;
            ActivityHost.DialogDismissed(this);
            Window.Detach();
            OnDetachedFromWindow();
            OnStop();
            // DismissEvent, like CancelEvent in Cancel, is raised at once in this stub; Android
            // posts both messages to the UI thread.
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            _cancelListener?.OnCancel(this);
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        public virtual void OnBackPressed()
        {
            if (_cancelable)
                Cancel();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnStop()
        {
        }

        public virtual void OnAttachedToWindow()
        {
        }

        public virtual void OnDetachedFromWindow()
        {
        }

        private static Activity FindActivity(Context context)
        {
            while (context != null)
            {
                if (context is Activity activity)
                    return activity;
                context = (context as ContextWrapper)?.BaseContext;
            }
            return null;
        }

        public override string ToString() => GetType().Name;
    }
}
