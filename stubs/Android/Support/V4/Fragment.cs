// Stand-in for the support library's Android.Support.V4.App.Fragment (and its FragmentManager and
// FragmentTransaction): as android.app.Fragment, a piece of an activity's screen with its own lifecycle, hosted by a
// FragmentActivity; the body it shares with android.app.Fragment is in Android.App.FragmentBase.
using Android.App;

namespace Android.Support.V4.App
{
    public class Fragment : FragmentBase<Fragment, FragmentManager, FragmentActivity>
    {
        public Fragment()
        {
        }

        private protected override FragmentManager NewChildManager() => new FragmentManager(Activity, this);
    }

    public class FragmentManager : FragmentManagerBase<Fragment, FragmentManager, FragmentActivity>
    {
        public const int PopBackStackInclusive = 1;

        internal FragmentManager(FragmentActivity activity, Fragment parent) : base(activity, parent)
        {
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public bool PopBackStackImmediate(string name, int flags) => Engine.PopBackStackImmediate(name, (flags & PopBackStackInclusive) != 0);
    }

    public class FragmentTransaction : FragmentTransactionBase<FragmentTransaction, Fragment, FragmentManager, FragmentActivity>
    {
        internal FragmentTransaction(FragmentManager manager) : base(manager)
        {
        }
    }
}
