/*
 * Phone menu screen for tracking, bound to TrackViewModel and shown in the main content area of
 * GenericContainerViewModel's host. On creation it reports the screen to Firebase Analytics. It
 * turns on the options menu so the toolbar refresh menu can be inflated, and marks the view model
 * as in the foreground on each resume. Selecting an options item runs the view model's refresh
 * command.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Firebase.Analytics;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.ModalPopups;
using ZentaNo.ViewModels;
namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.maincontent, false)]
    [Register("zentano.droid.views.TrackMenuFragment")]
    public class TrackMenuFragment : BaseFragment<TrackViewModel>
    {
        FirebaseAnalytics firebase;

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.track_fragment_menu;
            }
        }

        /// <summary>
        /// Returns false for whatever BaseFragment gates on this flag.
        /// </summary>
        protected override bool CanBindHud
        {
            get
            {
                return false;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // This obtains the Firebase instance from the fragment's context and records this
            // screen under the name "Track main screen" with the class name "TrackMenuFragment".
            firebase = FirebaseAnalytics.GetInstance(Context);
            firebase.SetCurrentScreen(Activity, "Track main screen", "TrackMenuFragment");
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            var rootView = base.OnCreateView(inflater, container, savedInstanceState);

            // Android only calls OnCreateOptionsMenu and OnOptionsItemSelected for a fragment when
            // this flag is true.
            HasOptionsMenu = true;

            return rootView;
        }

        public override void OnResume()
        {
            base.OnResume();

            // This is set to true on every resume, and nothing in this class sets it back to
            // false.
            ViewModel.InForeGround = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clearing first drops items other fragments or the host put in the toolbar, so only
            // the refresh menu remains. A null menu skips the clear.
            menu?.Clear();

            inflater.Inflate(Resource.Menu.toolbar_refresh_menu, menu);

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The selected item is never checked, so any options item, not only refresh, runs the
            // refresh command.
            ViewModel.RefreshCommand.Execute();

            return base.OnOptionsItemSelected(item);
        }
    }
}
