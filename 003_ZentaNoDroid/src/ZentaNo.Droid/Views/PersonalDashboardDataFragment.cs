/*
 * Data tab of the personal dashboard: gives PersonalDashboardBaseFragment the Data bundle type and
 * data layout, and reuses the parent container's data view model when none was set.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using Android.App;
using ZentaNo.ViewModels;
using ZentaNo.Droid.Adapters;
using MvvmCross.Binding.Droid.Views;
using ZentaNo.Interfaces;
using ZentaNo.Droid.Helpers;
using MvvmCross.Platform.Core;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.PersonalDashboardDataFragment")]
    public class PersonalDashboardDataFragment : PersonalDashboardBaseFragment<PersonalDashboardDataViewModel>
    {
        protected override BundleType Bundle => BundleType.Data;
        protected override int FragmentId => Resource.Layout.fragment_personal_dashboard_data;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Set before calling the base so its view setup works with the view model shared
            // through the parent container fragment.
            ViewModel = ViewModel ?? (ParentFragment as PersonalDashboardContainerFragment).ViewModel.DataVM;
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
