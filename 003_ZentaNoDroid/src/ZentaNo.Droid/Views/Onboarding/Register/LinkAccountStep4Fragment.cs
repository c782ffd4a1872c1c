/*
 * Final link-account step: it shows one tab per account type, labelled from the view model's
 * counts, and writes the chosen type back to the view model. The view model gets a callback that
 * builds the tabs once the account loads. Tab and back-press handlers are attached on resume and
 * detached on pause, and back runs the continue command.
 */
using ZentaNo.ViewModels;
using MvvmCross.Droid.Shared.Attributes;

using Android.OS;
using Android.Views;
using Android.Support.Design.Widget;
using Android.Widget;
using ZentaNo.Enumerations;

namespace ZentaNo.Droid.Views
{
    [MvvmCross.Droid.Shared.Attributes.MvxFragment(typeof(GenericContainerViewModel), Resource.Id.fl_forgotten_credentials, true)]
    [Android.Runtime.Register("zentano.droid.views.LinkAccountStep4Fragment")]
    public class LinkAccountStep4Fragment : BaseFragment<LinkAccountStep4ViewModel>, GenericContainerActivity.IOnBackPressedListener
    {
        protected override int FragmentId { get { return Resource.Layout.fragment_link_account_step4; } }

        TabLayout _tabLayout;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Cached so that the load callback and the resume/pause handlers can reach the tabs
            // after this method returns.
            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.tab_account_result);

            return view;
        }

        public override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Assigned here because this hook runs once ViewModel is available; the view model
            // calls the delegate when the account has loaded.
            ViewModel.AccountLoaded = LoadTabsForAccount;
        }

        void LoadTabsForAccount()
        {
            // Tab changes are posted to the UI thread, so the callback can be invoked from any
            // thread.
            Activity.RunOnUiThread(() =>
            {
                // Tabs are added in the order Mobile, Home, Business, giving positions 0, 1 and 2,
                // which SwitchTabSelection maps back to account types.
                var mobileTab = _tabLayout.NewTab();
                mobileTab.SetText(ViewModel.MobileCount);
                _tabLayout.AddTab(mobileTab);

                var homeTab = _tabLayout.NewTab();
                homeTab.SetText(ViewModel.HomeCount);
                _tabLayout.AddTab(homeTab);

                var bizTab = _tabLayout.NewTab();
                bizTab.SetText(ViewModel.BusinessCount);
                _tabLayout.AddTab(bizTab);
            });
        }

        /// <summary>
        /// Handlers are removed here and re-added in OnResume, so each resume leaves exactly one
        /// subscription per event.
        /// </summary>
        public override void OnPause()
        {
            _tabLayout.TabReselected -= TabLayout_TabReselected;
            _tabLayout.TabSelected -= TabLayout_TabSelected;

            (this.Activity as GenericContainerActivity).SetOnBackPressedListener(null);
            base.OnPause();
        }

        public override void OnResume()
        {
            _tabLayout.TabReselected += TabLayout_TabReselected;
            _tabLayout.TabSelected += TabLayout_TabSelected;

            (this.Activity as GenericContainerActivity).SetOnBackPressedListener(this);
            base.OnResume();
        }



        void TabLayout_TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            SwitchTabSelection(e.Tab.Position);
        }

        /// <summary>
        /// Reselection is routed the same way, so tapping the current tab re-applies its type.
        /// </summary>
        void TabLayout_TabReselected(object sender, TabLayout.TabReselectedEventArgs e)
        {
            SwitchTabSelection(e.Tab.Position);
        }

        void SwitchTabSelection(int position)
        {
            // Example: position 1 sets Home and 2 sets Business; 0, and any other position, falls
            // through to Mobile.
            switch (position)
            {
                case 1:
                    ViewModel.SelectedAccountType = AccountType.Home;
                    break;
                case 2:
                    ViewModel.SelectedAccountType = AccountType.Business;
                    break;
                default:
                    ViewModel.SelectedAccountType = AccountType.Mobile;
                    break;
            }
        }

        #region IOnBackPressedListener implementation

        public void HandleBackPress()
        {
            // Back does not pop this step; it advances through the continue command.
            ViewModel.ContinueCommand.Execute();
        }

        #endregion

    }
}
