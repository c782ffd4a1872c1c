using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using MvvmCross.Droid.Support.V4;

namespace ZentaNo.Droid.Adapters
{
    /// <summary>
    /// Fragment pager adapter (pages given as FragmentInfo: fragment type, tab title, view model) for a pager that wraps
    /// its content: when another page becomes the current one, the pager is laid out again for that page's height.
    /// </summary>
    public class WrapContentViewPagerFragmentAdapter : MvxViewPagerFragmentAdapter
    {
        private int _currentPosition = -1;

        public WrapContentViewPagerFragmentAdapter(Context context, FragmentManager fragmentManager, IEnumerable<FragmentInfo> fragments)
            : base(context, fragmentManager, fragments)
        {
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            base.SetPrimaryItem(container, position, @object);

            if (position != _currentPosition)
            {
                _currentPosition = position;
                container.RequestLayout();
            }
        }
    }
}
