// Stand-in for android.app.Fragment (with its FragmentManager and FragmentTransaction): a piece of an activity's
// screen with its own lifecycle; the body it shares with the support library's Fragment is in FragmentBase.
using Android.OS;

namespace Android.App
{
    public class Fragment : FragmentBase<Fragment, FragmentManager, Activity>
    {
        public Fragment()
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

        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public virtual void Show(FragmentManager manager, string tag) => manager.BeginTransaction().Add(this, tag).Commit();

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
