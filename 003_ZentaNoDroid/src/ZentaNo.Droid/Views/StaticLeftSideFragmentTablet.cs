/*
 * Builds the left-side pane for the three host view models listed, placed in content_frame. Its
 * layout is picked from the SideViewTo string, which the parameterless constructor sets to "login"
 * and the other constructor takes from the caller.
 */
using ZentaNo.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Views;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.content_frame, false)]
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.content_frame, false)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.content_frame, false)]
    [global::Android.Runtime.Register("zentano.droid.views.StaticLeftSideFragmentTablet")]
    public class StaticLeftSideFragmentTablet : BaseFragment<StaticLeftSideViewModel>
    {
        public StaticLeftSideFragmentTablet()
        {
            SideViewTo = "login";
        }
        public StaticLeftSideFragmentTablet(string sideViewTo)
        {
            SideViewTo = sideViewTo;
            // Only this constructor creates the view model directly; the parameterless one does
            // not assign one.
            ViewModel = new StaticLeftSideViewModel();
        }

        protected override int FragmentId
        {
            get
            {
                // SideViewTo must not be null, or ToLower throws. Matching ignores case, so
                // "MyBill" picks the mybill layout. Any unknown value falls back to the same
                // layout as "login" and "track", while "quicklinks" reuses the splash loader
                // layout.
                switch (SideViewTo.ToLower())
                {
                    case "login":
                        return Resource.Layout.fragment_static_left_side;
                    case "track":
                        return Resource.Layout.fragment_static_left_side;
                    case "mybill":
                        return Resource.Layout.fragment_static_left_side_mybill;
                    case "logafault":
                        return Resource.Layout.fragment_static_left_side_logafault;
                    case "quicklinks":
                        return Resource.Layout.activity_splash_loader;
                    default:
                        return Resource.Layout.fragment_static_left_side;
                }
            }
        }

        /// <summary>
        /// Only set in the constructors, and read each time FragmentId is evaluated.
        /// </summary>
        private string SideViewTo { get; set; }

        protected override bool CanBindHud
        {
            get { return false; }
        }
    }
}
