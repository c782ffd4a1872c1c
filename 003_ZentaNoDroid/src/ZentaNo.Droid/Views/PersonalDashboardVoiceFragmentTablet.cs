/*
 * Voice usage panel of the tablet dashboard, a BundleType.Voice panel using the voice panel
 * layout.
 */
using Android.OS;
using Android.Views;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    public class PersonalDashboardVoiceFragmentTablet : PersonalDashboardBaseFragmentTablet<PersonalDashboardVoiceViewModel>
    {
        protected override BundleType Bundle => BundleType.Voice;

        protected override int FragmentId => Resource.Layout.personal_dashboard_voice_panel_fragment_tablet;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Without a view model already set, it borrows VoiceVM from the parent container
            // before the view is built. This relies on that parent type.
            this.ViewModel = ViewModel ?? (ParentFragment as PersonalDashboardContainerFragmentTablet).ViewModel.VoiceVM;

            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
