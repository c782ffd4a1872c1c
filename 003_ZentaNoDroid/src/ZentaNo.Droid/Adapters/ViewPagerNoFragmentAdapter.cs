using Android.Support.V4.View;
using Android.Views;

namespace ZentaNo.Droid.Adapters
{
    /// <summary>
    /// Pager adapter whose pages are the views the pager already holds in its layout (no fragments):
    /// page n is the pager's n-th child view.
    /// </summary>
    public class ViewPagerNoFragmentAdapter : PagerAdapter
    {
        private readonly ViewPager _viewPager;
        private readonly View[] _pages;

        public ViewPagerNoFragmentAdapter(ViewPager viewPager)
        {
            _viewPager = viewPager;
            _pages = new View[viewPager.ChildCount];
            for (int i = 0; i < _pages.Length; i++)
            {
                _pages[i] = viewPager.GetChildAt(i);
            }
        }

        public override int Count => _pages.Length;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var page = _pages[position];
            if (page.Parent == null)
            {
                container.AddView(page);
            }
            return page;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            // The pages belong to the layout: they stay in the pager.
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return view == @object;
        }
    }
}
