/*
 * Wifi usage panel of the tablet dashboard, a BundleType.Wifi panel using the wifi panel layout.
 */
using Android.OS;
using Android.Views;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    public class PersonalDashboardWifiFragmentTablet : PersonalDashboardBaseFragmentTablet<PersonalDashboardWifiViewModel>
    {
        protected override BundleType Bundle => BundleType.Wifi;

        protected override int FragmentId => Resource.Layout.personal_dashboard_wifi_panel_fragment_tablet;

        /// <summary>
        /// Unlike the other panels, it takes no view model from the container before building the
        /// view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
