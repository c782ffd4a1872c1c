// Stand-in for the support library's FragmentPagerAdapter / FragmentStatePagerAdapter: pages that are fragments. A
// page's fragment is added to the fragment manager in the ViewPager (its container), and detached (pager adapter) or
// removed (state pager adapter) when the pager drops the page.
using System.Collections.Generic;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = global::Android.Views.View;

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _manager;
        private FragmentTransaction _transaction;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position) => position;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var tag = "android:switcher:" + container.Id + ":" + GetItemId(position);
            var fragment = _manager.FindFragmentByTag(tag);
            if (fragment != null)
                Transaction.Attach(fragment);
            else
            {
                // The new fragment's menu visibility and user-visible hint are left as they are;
                // the real adapter turns both off for a page that is not the primary one.
                fragment = GetItem(position);
                Transaction.Add(container.Id, fragment, tag);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            Transaction.Detach((Fragment)@object);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (_transaction == null)
                return;
            _transaction.CommitNow();
            _transaction = null;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;

        private FragmentTransaction Transaction => _transaction ?? (_transaction = _manager.BeginTransaction());
    }

    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _manager;
        private readonly List<Fragment> _fragments = new List<Fragment>();
        private FragmentTransaction _transaction;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (position < _fragments.Count && _fragments[position] != null)
                return _fragments[position];
            var fragment = GetItem(position);
            while (_fragments.Count <= position)
                _fragments.Add(null);
            _fragments[position] = fragment;
            Transaction.Add(container.Id, fragment);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            // Keeps no saved state of the removed fragment, unlike the real adapter, which saves
            // it and hands it to the fragment GetItem creates when the page comes back.
            if (position < _fragments.Count)
                _fragments[position] = null;
            Transaction.Remove((Fragment)@object);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (_transaction == null)
                return;
            _transaction.CommitNow();
            _transaction = null;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;

        private FragmentTransaction Transaction => _transaction ?? (_transaction = _manager.BeginTransaction());
    }
}
