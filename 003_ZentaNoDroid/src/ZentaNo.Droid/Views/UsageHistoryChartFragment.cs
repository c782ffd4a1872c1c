/*
 * Android fragment bound to UsageHistoryChartViewModel and shown in the content frame of the
 * GenericContainerViewModel screen.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// The false argument keeps this fragment off the back stack when MvvmCross shows it.
    /// </summary>
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.GenericContentFrame, false)]
    [Register("zentano.droid.views.UsageHistoryChartFragment")]
    public class UsageHistoryChartFragment : BaseFragment<UsageHistoryChartViewModel>
    {
        protected override int FragmentId => Resource.Layout.usage_history_fragment;

        /// <summary>
        /// Only forwards to the base implementation, so view creation is unchanged.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
