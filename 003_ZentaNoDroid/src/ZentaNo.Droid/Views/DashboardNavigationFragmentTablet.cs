/*
 * Hosts the tablet dashboard navigation panel, choosing between two layouts from the view model's
 * IsOnnet flag and indenting one character of the logged-in greeting. The view model comes either
 * from the two-argument constructor or, after Android recreates the fragment through the empty
 * constructor, from the values that constructor saved in Arguments.
 */
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;
using MvvmCross.Droid.Shared.Attributes;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.content_frame, false)]
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.content_frame, false)]
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.content_frame, false)]
    [Register("zentano.droid.views.DashboardNavigationFragmentTablet")]
    public class DashboardNavigationFragmentTablet : BaseFragment<DashboardNavigationViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                // This getter reads ViewModel, so a view model has to exist by the time the layout
                // id is asked for.
                return (ViewModel.IsOnnet) ? Resource.Layout.FragmentOnnetDashboardNavigationTablet : Resource.Layout.FragmentDashboardNavigationTablet;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Set before calling the base so the flag is already false while the base builds the
            // view.
            CanBindTitle = false;
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            var messageText = view.FindViewById<TextView>(Resource.Id.logged_in_greeting);
            if (messageText != null)
            {
                var builder = new SpannableStringBuilder(messageText.Text);
                // Converts 38 dp to pixels for the current screen density; at a density of 2.0
                // this gives 76 px.
                var leadingMarginDp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 38, Resources.DisplayMetrics);
                // The range 1 to 2 covers only the character at index 1, so the greeting text
                // needs at least two characters or SetSpan throws.
                builder.SetSpan(new LeadingMarginSpanner(2, leadingMarginDp), 1, 2, SpanTypes.ExclusiveExclusive);
                messageText.SetText(builder, TextView.BufferType.Spannable);
            }


            return view;
        }

        public DashboardNavigationFragmentTablet()
        {
        }

        public DashboardNavigationFragmentTablet(bool isOnnet, string loginMessage = "") 
        {
            this.ViewModel = new DashboardNavigationViewModel(isOnnet, loginMessage);
            var args = new Bundle();
            // bool.ToString writes "True" or "False", which OnCreate compares with
            // bool.TrueString.
            args.PutString("isOnnet", isOnnet.ToString());
            args.PutString("loginMessage", loginMessage);
            Arguments = args;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // After recreation the empty constructor leaves ViewModel null, so it is rebuilt from
            // Arguments before base.OnCreate runs.
            if (ViewModel == null && Arguments != null)
                ViewModel = new DashboardNavigationViewModel(Arguments.GetString("isOnnet") == bool.TrueString, Arguments.GetString("loginMessage"));
            base.OnCreate(savedInstanceState);
        }
    }
}
