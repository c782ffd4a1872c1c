/*
 * The SMS page of the personal dashboard. It gives the shared base fragment its bundle type and
 * layout, and borrows a view model from its parent when none is set.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views." + nameof(PersonalDashboardSmsFragment))]
    public class PersonalDashboardSmsFragment : PersonalDashboardBaseFragment<PersonalDashboardSmsViewModel>
    {
        protected override BundleType Bundle => BundleType.Sms;
        protected override int FragmentId => Resource.Layout.fragment_dashboard_personal_sms;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Assigned before the base call, so it is already in place when the base runs. The
            // cast throws if the parent is not a PersonalDashboardContainerFragment.
            ViewModel = ViewModel ?? ((PersonalDashboardContainerFragment)ParentFragment).ViewModel.SmsVM;
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
