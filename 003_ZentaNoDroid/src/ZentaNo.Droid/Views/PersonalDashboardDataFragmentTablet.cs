/*
 * Data usage panel of the tablet dashboard, a BundleType.Data panel using the data panel layout.
 */
using Android.OS;
using Android.Views;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    public class PersonalDashboardDataFragmentTablet : PersonalDashboardBaseFragmentTablet<PersonalDashboardDataViewModel>
    {
        protected override BundleType Bundle => BundleType.Data;

        protected override int FragmentId => Resource.Layout.personal_dashboard_data_panel_fragment_tablet;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Without a view model already set, it borrows DataVM from the parent container before
            // the base builds the view. This relies on the parent being
            // PersonalDashboardContainerFragmentTablet.
            this.ViewModel = ViewModel ?? (ParentFragment as PersonalDashboardContainerFragmentTablet).ViewModel.DataVM;

            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
