// Stand-in for android.app.Fragment (with its FragmentManager and FragmentTransaction): a piece of an activity's
// screen with its own lifecycle; the body it shares with the support library's Fragment is in FragmentBase.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Fragment : FragmentBase<Fragment, FragmentManager, Activity>
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        private protected override FragmentManager NewChildManager() => new FragmentManager(Activity, this);
    }

    public class FragmentManager : FragmentManagerBase<Fragment, FragmentManager, Activity>
    {
        internal FragmentManager(Activity activity, Fragment parent) : base(activity, parent)
        {
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public void PopBackStack(string name, PopBackStackFlags flags) => Engine.PopBackStack(name, flags == PopBackStackFlags.Inclusive);

        public bool PopBackStackImmediate(string name, PopBackStackFlags flags) => Engine.PopBackStackImmediate(name, flags == PopBackStackFlags.Inclusive);
    }

    public enum PopBackStackFlags
    {
        None = 0,
        Inclusive = 1,
    }

    public class FragmentTransaction : FragmentTransactionBase<FragmentTransaction, Fragment, FragmentManager, Activity>
    {
        internal FragmentTransaction(FragmentManager manager) : base(manager)
        {
        }
    }

    // A fragment shown as a dialog: Show adds it to a manager; its view (if any) is the dialog's content.
    public class DialogFragment : Fragment
    {
        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

        public virtual void Dismiss()
        {
            Dialog?.Dismiss();
            if (FragmentManager != null && IsAdded)
                FragmentManager.BeginTransaction().Remove(this).Commit();
        }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            Dialog = OnCreateDialog(savedInstanceState);
            Dialog.SetCancelable(Cancelable);
            if (View != null)
                Dialog.SetContentView(View);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Show();
        }

        public override void OnStop()
        {
            base.OnStop();
            Dialog?.Hide();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            Dialog?.Dismiss();
            Dialog = null;
        }
    }
}
