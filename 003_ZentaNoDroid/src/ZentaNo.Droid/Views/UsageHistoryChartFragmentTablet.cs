/*
 * Shows the full usage-history chart on tablets inside the two-panel dashboard content area, not
 * added to the back stack. Creating its view also installs a dashboard navigation fragment in the
 * navigation frame beside it.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V4;
using ZentaNo.Droid.Converters;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
	[MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.dashboard_content, false)]
	[Register ("zentano.droid.views.UsageHistoryChartFragmentTablet")]
	public class UsageHistoryChartFragmentTablet : BaseFragment<UsageHistoryChartViewModel>
	{
		protected override int FragmentId => Resource.Layout.dashboard_usage_history_full_chart_tablet;

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = base.OnCreateView (inflater, container, savedInstanceState);

			// Commit only schedules the replacement, so the navigation panel appears after this
			// method returns; the tag names it within the fragment manager.
			FragmentManager.BeginTransaction ().Replace (
				NavigationFrame,
				new DashboardNavigationFragmentTablet (false),
				"lhsUsageHistoryChart")
				.Commit ();
			
			return view;
		}
	}
}
