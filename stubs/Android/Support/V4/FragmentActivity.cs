// Stand-in for the support library's FragmentActivity: an activity that also hosts support fragments
// (SupportFragmentManager), moves them with its lifecycle, gives them the options menu and the back key.
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = global::Android.Views.View;

    public class FragmentActivity : global::Android.App.Activity
    {
        private FragmentManager _supportFragmentManager;

        public FragmentActivity()
        {
        }

        public virtual FragmentManager SupportFragmentManager
        {
            get
            {
                if (_supportFragmentManager == null)
                {
                    _supportFragmentManager = new FragmentManager(this, null);
                    FollowState(_supportFragmentManager.Engine);
                }
                return _supportFragmentManager;
            }
        }

        public override void OnBackPressed()
        {
            if (_supportFragmentManager != null && _supportFragmentManager.PopBackStackImmediate())
                return;
            base.OnBackPressed();
        }

        internal override void DispatchFragmentsState(global::Android.App.FragmentState state)
        {
            base.DispatchFragmentsState(state);
            _supportFragmentManager?.Engine.DispatchState(state);
        }

        internal override void DispatchFragmentsDestroy()
        {
            base.DispatchFragmentsDestroy();
            _supportFragmentManager?.Engine.DispatchDestroy();
        }

        internal override void DispatchFragmentsOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.DispatchFragmentsOptionsMenu(menu, inflater);
            _supportFragmentManager?.DispatchCreateOptionsMenu(menu, inflater);
        }

        internal override bool DispatchFragmentsOptionsItemSelected(IMenuItem item)
        {
            return base.DispatchFragmentsOptionsItemSelected(item)
                || (_supportFragmentManager != null && _supportFragmentManager.DispatchOptionsItemSelected(item));
        }

        internal override View CreateFragmentView(View parent, string className, IAttributeSet attrs)
        {
            var type = global::Android.Views.LayoutInflater.FindClass(className);
            if (type == null || !typeof(Fragment).IsAssignableFrom(type))
                return base.CreateFragmentView(parent, className, attrs);
            return SupportFragmentManager.AddFromLayout(type, parent, attrs);
        }
    }
}
