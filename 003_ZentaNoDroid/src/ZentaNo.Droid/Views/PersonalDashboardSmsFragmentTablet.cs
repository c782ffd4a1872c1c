/*
 * SMS usage panel of the tablet dashboard, a BundleType.Sms panel using the SMS panel layout.
 */
using Android.OS;
using Android.Views;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    public class PersonalDashboardSmsFragmentTablet : PersonalDashboardBaseFragmentTablet<PersonalDashboardSmsViewModel>
    {
        protected override BundleType Bundle => BundleType.Sms;

        protected override int FragmentId => Resource.Layout.personal_dashboard_sms_panel_fragment_tablet;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Without a view model already set, it borrows SmsVM from the parent container before
            // the view is built. This relies on that parent type.
            this.ViewModel = ViewModel ?? (ParentFragment as PersonalDashboardContainerFragmentTablet).ViewModel.SmsVM;

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

    }
}
