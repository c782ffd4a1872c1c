/*
 * Passes the context, fragment manager and fragment descriptions straight to the MvvmCross caching
 * pager base class, and adds no behaviour of its own.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using MvvmCross.Droid.Support.V4;

namespace ZentaNo.Droid.Helpers
{
    public class DashboardChartAdapter : MvxCachingFragmentStatePagerAdapter
    {
        public DashboardChartAdapter(Context context, FragmentManager fragmentManager, IEnumerable<FragmentInfo> fragments) : base(context, fragmentManager, fragments)
        {
        }
    }
}
