// Stand-in for android.app.Dialog and the dialog interfaces: a window of its own over the activity. Show creates it
// (OnCreate once, then OnStart) and puts it in the host's list of showing dialogs; Dismiss takes it away and raises
// the dismiss listeners; the back key cancels a cancelable dialog.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Content
{
    public interface IDialogInterface : IJavaObject
    {
        void Cancel();

        void Dismiss();
    }

    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnDismissListener : IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnShowListener : IJavaObject
    {
        void OnShow(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnClickListener : IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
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
        private IDialogInterfaceOnDismissListener _dismissListener;
        private IDialogInterfaceOnShowListener _showListener;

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

        public Context Context => _context;

        public int ThemeResId { get; }

        public Activity OwnerActivity { get; set; }

        public Window Window
        {
            get => _window ?? (_window = new Window(_context));
            set => _window = value;
        }

        public bool IsShowing { get; private set; }

        public bool IsCancelable => _cancelable;

        public bool CanceledOnTouchOutside { get; private set; } = true;

        public string Title { get; private set; }

        public View CurrentFocus => Window.CurrentFocus;

        public LayoutInflater LayoutInflater => LayoutInflater.From(_context);

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public event EventHandler ShowEvent;

        public virtual void SetContentView(int layoutResID) => Window.SetContentView(layoutResID);

        public virtual void SetContentView(View view) => Window.SetContentView(view);

        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);

        public View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        public void SetTitle(int titleId) => Title = _context.GetString(titleId);

        public virtual void SetTitle(string title) => Title = title;

        public void SetCancelable(bool flag) => _cancelable = flag;

        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;

        public bool RequestWindowFeature(int featureId) => true;

        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _cancelListener = listener;

        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _dismissListener = listener;

        public void SetOnShowListener(IDialogInterfaceOnShowListener listener) => _showListener = listener;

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
            _showListener?.OnShow(this);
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
            _dismissListener?.OnDismiss(this);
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

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual bool DispatchTouchEvent(MotionEvent ev) => Window.DecorView.DispatchTouchEvent(ev) || OnTouchEvent(ev);

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back)
            {
                OnBackPressed();
                return true;
            }
            return false;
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
