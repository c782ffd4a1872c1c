/*
 * Drawer menu for both tablet tab activities, which inflates a logged-in or logged-out layout
 * depending on the view model. OnCreateView wires each menu row found in that layout to a handler,
 * and every handler first closes the drawer and then runs the matching view model command. The
 * same close-and-wait routine is handed to the view model as CloseMenuBeforeNavigatingAsync.
 * CloseDrawerAsync reaches the drawer through the host activity, which must implement
 * IDrawerActivity.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ZentaNo.Droid.Interfaces;
using ZentaNo.Interfaces;
using ZentaNo.ViewModels;
using MvvmCross.Droid.Shared.Attributes;

namespace ZentaNo.Droid.Views
{
    /// <summary>
    /// Registered for both tab view models with the same container id, so either activity can place
    /// it.
    /// </summary>
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.tablet_logged_in_fragment_container, false)]
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.tablet_logged_in_fragment_container, false)]
    [Register("zentano.droid.views.SlideOutMenuFragmentTablet")]
    public class SlideOutMenuFragmentTablet : BaseFragment<SlideOutMenuViewModel>
    {
        private LinearLayout _navInbox;
        private LinearLayout _navTrack;
        private LinearLayout _navLogAFault;
        private LinearLayout _navChangePassword;
        private LinearLayout _navLogout;
        private LinearLayout _callMeBack;
        private TextView _appVersion;

        protected override int FragmentId
        {
            get
            {
                // Chooses the layout from IsLoggedIn: true gives the logged-in menu and false
                // gives the logged-out one.
                return (ViewModel.IsLoggedIn) ? Resource.Layout.FragmentSlideOutMenuLoggedInTablet : Resource.Layout.FragmentSlideOutMenuLoggedOutTablet;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            CanBindTitle = false;
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Lets navigation started from the view model close the drawer and wait, the same way
            // the click handlers do.
            ViewModel.CloseMenuBeforeNavigatingAsync = CloseDrawerAsync;

            // A row that is absent from the inflated layout comes back null and is left unwired.
            _navTrack = view.FindViewById<LinearLayout>(Resource.Id.nav_track_container);
            if (_navTrack != null)
            {
                _navTrack.Click += NavTrack_Click;
            }

            _navLogAFault = view.FindViewById<LinearLayout>(Resource.Id.nav_log_a_fault_container);
            if (_navLogAFault != null)
            {
                _navLogAFault.Click += NavLogAFault_Click;
            }

            _callMeBack = view.FindViewById<LinearLayout>(Resource.Id.call_me_back_container);
            if (_callMeBack != null)
            {
                _callMeBack.Click += TalkToUsButton_Click;
            }

            _navChangePassword = view.FindViewById<LinearLayout>(Resource.Id.nav_change_password_container);
            if (_navChangePassword != null)
            {
                _navChangePassword.Click += NavChangePassword_Click;
            }

            _navLogout = view.FindViewById<LinearLayout>(Resource.Id.nav_log_out_container);
            if (_navLogout != null)
            {
                _navLogout.Click += NavLogout_Click;
            }

            var deviceInfoService = Mvx.Resolve<IDeviceInfoService>();

            return view;
        }

        /// <summary>
        /// The command runs in a continuation, once the drawer close and its 150 ms wait have
        /// completed.
        /// </summary>
        private void NavLogout_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result => {
                ViewModel.DoLogOutCommand.Execute();
            });
        }

        private void NavInbox_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result => {
                ViewModel.InboxCommand.Execute();
            });
        }

        private void NavChangePassword_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result =>
            {
                ViewModel.ChangePasswordCommand.Execute();
            });
        }

        private void NavTrack_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result =>
            {
                ViewModel.TrackCommand.Execute();
            });
        }

        private void NavLogAFault_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result =>
            {
                ViewModel.LogAFaultCommand.Execute();
            });
        }

        private void TalkToUsButton_Click(object sender, EventArgs e)
        {
            CloseDrawerAsync().ContinueWith(result =>
            {
                ViewModel.TalkToUsCommand.Execute();
            });
        }

        /// <summary>
        /// Removes the handlers from the inbox, change password and log out rows that were found,
        /// then runs the base teardown.
        /// </summary>
        public override void OnDestroy()
        {
            if (_navInbox != null)
            {
                _navInbox.Click -= NavInbox_Click;
            }

            if (_navChangePassword != null)
            {
                _navChangePassword.Click -= NavChangePassword_Click;
            }

            if (_navLogout != null)
            {
                _navLogout.Click -= NavLogout_Click;
            }

            base.OnDestroy();
        }

        /// <summary>
        /// Closes every open drawer, then waits 150 ms so the caller's navigation starts after the
        /// drawer has had time to slide shut. The host activity must implement IDrawerActivity, as
        /// both tab activities do.
        /// </summary>
        private async Task CloseDrawerAsync()
        {
            (Activity as IDrawerActivity).DrawerLayout.CloseDrawers();
            await Task.Delay(TimeSpan.FromMilliseconds(150));
        }
    }
}
