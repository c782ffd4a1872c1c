/*
 * Slide-out drawer menu shown in the content frame of both tabbed host activities. It inflates the
 * logged-in or logged-out layout according to the view model and wires each menu row found in that
 * layout to a click handler. Each handler first closes the drawer and waits briefly, then runs the
 * matching view-model command. The same close-and-wait step is handed to the view model, so its
 * own navigation can close the menu first.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Droid.Interfaces;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.ContentFrame, false)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.ContentFrame, false)]
    [Register("zentano.droid.views.SlideOutMenuFragment")]
    public class SlideOutMenuFragment : BaseFragment<SlideOutMenuViewModel>
    {
        LinearLayout _navInbox;
        LinearLayout _navTrack;
        LinearLayout _navLogAFault;
        LinearLayout _navChangePassword;
        LinearLayout _navLogout;
        LinearLayout _talkToUs;
        TextView _appVersion;

        protected override bool CanBindHud => false;

        /// <summary>
        /// This is read when the view is inflated, so the layout follows IsLoggedIn at that moment.
        /// </summary>
        protected override int FragmentId
        {
            get
            {
                if (!ViewModel.IsLoggedIn)
                    return Resource.Layout.slide_out_menu_logged_out;

                return Resource.Layout.slide_out_menu_logged_in;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            CanBindTitle = false;

            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Handing over CloseDrawerAsync lets the view model close the drawer and wait before
            // it navigates on its own.
            ViewModel.CloseMenuBeforeNavigatingAsync = CloseDrawerAsync;

            // Either of two layouts can be inflated, so a row missing from the one in use is
            // simply left without a handler.
            _navInbox = view.FindViewById<LinearLayout>(Resource.Id.navInbox);
            if (_navInbox != null)
                _navInbox.Click += NavInbox_Click;

            _navTrack = view.FindViewById<LinearLayout>(Resource.Id.navTrack);
            if (_navTrack != null)
                _navTrack.Click += NavTrack_Click;

            _navLogAFault = view.FindViewById<LinearLayout>(Resource.Id.navLogAFault);
            if (_navLogAFault != null)
                _navLogAFault.Click += NavLogAFault_Click;

            _talkToUs = view.FindViewById<LinearLayout>(Resource.Id.talkToUs);
            if (_talkToUs != null)
                _talkToUs.Click += TalkToUsButton_Click;

            _navChangePassword = view.FindViewById<LinearLayout>(Resource.Id.navChangePassword);
            if (_navChangePassword != null)
                _navChangePassword.Click += NavChangePassword_Click;

            _navLogout = view.FindViewById<LinearLayout>(Resource.Id.navLogout);
            if (_navLogout != null)
                _navLogout.Click += NavLogout_Click;

            var deviceInfo = Mvx.Resolve<IDeviceInfoService>();

            _appVersion = view.FindViewById<TextView>(Resource.Id.appVersion);

            // Shows the version reported by the resolved device info service.
            _appVersion.Text = "You are currently on Prirodex Version " + deviceInfo.AppVersion;

            return view;
        }

        void NavLogout_Click(object sender, EventArgs e)
        {
            // The command runs only after the close-and-wait task completes, so the drawer starts
            // closing before navigation begins.
            CloseDrawerAsync().ContinueWith(result => ViewModel.DoLogOutCommand.Execute());
        }

        void NavInbox_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result => ViewModel.InboxCommand.Execute());
        }

        void NavTrack_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result => ViewModel.TrackCommand.Execute());
        }

        void NavLogAFault_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result => ViewModel.LogAFaultCommand.Execute());
        }

        void NavChangePassword_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result => ViewModel.ChangePasswordCommand.Execute());
        }

        void TalkToUsButton_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result => ViewModel.TalkToUsCommand.Execute());
        }

        /// <summary>
        /// Detaches the handlers from the inbox, change-password and logout rows before the base
        /// teardown.
        /// </summary>
        public override void OnDestroy()
        {
            if (_navInbox != null)
                _navInbox.Click -= NavInbox_Click;
            if (_navChangePassword != null)
                _navChangePassword.Click -= NavChangePassword_Click;
            if (_navLogout != null)
                _navLogout.Click -= NavLogout_Click;

            base.OnDestroy();
        }

        /// <summary>
        /// Relies on the host activity implementing IDrawerActivity, as both tab activities
        /// declare. The 150 ms wait gives the drawer time to start closing before the caller
        /// continues.
        /// </summary>
        async Task CloseDrawerAsync()
        {
            (Activity as IDrawerActivity).DrawerLayout.CloseDrawers();
            await Task.Delay(TimeSpan.FromMilliseconds(150));
        }
    }
}
