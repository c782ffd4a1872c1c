/*
 * The Wifi page of the personal dashboard. It supplies the Wifi bundle type and its layout, but
 * unlike the SMS and voice pages it never takes a view model from its parent.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views." + nameof(PersonalDashboardWifiFragment))]
    public class PersonalDashboardWifiFragment : PersonalDashboardBaseFragment<PersonalDashboardWifiViewModel>
    {
        protected override BundleType Bundle => BundleType.Wifi;

        protected override int FragmentId => Resource.Layout.fragment_dashboard_personal_wifi;

        /// <summary>
        /// Only forwards to the base, so the view model is whatever was set before this call.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
