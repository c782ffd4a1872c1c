/*
 * Fragment placed in the generic container that inflates the welcome layout. Each time its view is
 * created, it reports the welcome screen to Firebase Analytics as the hosting activity's current
 * screen.
 */
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.OS;
using Android.Widget;
using Android.Text;
using Android.Text.Style;
using ZentaNo.Droid.Interfaces;
using Android.Support.V4.Content;
using Android.Util;
using Firebase.Analytics;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.genericContainer, false)]
    [Register("zentano.droid.views.WelcomeViewModel")]
    public class WelcomeFragment : BaseFragment<WelcomeViewModel>
    {
        private FirebaseAnalytics _firebase;

        protected override int FragmentId => Resource.Layout.fragment_Welcome;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The analytics instance is fetched only after the base view exists and is kept in a
            // field. SetCurrentScreen attaches the given screen name and class label to this
            // activity in analytics reports.
            _firebase = FirebaseAnalytics.GetInstance(this.Context);
            _firebase.SetCurrentScreen(this.Activity, "Welcome Screen", "WelcomeFragment");

            return view;
        }
    }
}
