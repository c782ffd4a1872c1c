using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;
using Android.Support.V4.App;

namespace ZentaNo.Droid.Views
{
    [Android.Runtime.Register("zentano.droid.views.GetHelpDetailFragmentTablet")]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.rhsFrame, false)]
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.rhsFrame, false)]
    public class GetHelpDetailFragmentTablet
        : BaseFragment<GetHelpDetailViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.GetHelpDetailFragment; } }
        protected override bool CanBindHud => false;
        public override void OnViewModelSet()
        {
            base.OnViewModelSet();
            HasOptionsMenu = false;
            Fragment eReloadFragment = Activity.SupportFragmentManager.FindFragmentById(Resource.Id.lhsFrame);
            if (eReloadFragment.GetType() != typeof(GetHelpNavigationFragmentTablet))
            {
                //We get here when we are running on a Tablet and the fragment shown is NOT the GetHelpNavigationFragmentTablet
                //and the user has either selected the 'How To Use App' or 'Talk To Us' from the Help->GetHelp landing page
                //Soooo, we need to load the Help landing page in the left nav layout AND we need to load the
                //fragement of the correct type into the right hand layout 

                int selectedItem = 0;

                if (string.Equals(ViewModel.Title, "how to use app",
                                System.StringComparison.OrdinalIgnoreCase))
                {
                    selectedItem = 0;
                }

                if (string.Equals(ViewModel.Title, "talk to us",
                                System.StringComparison.OrdinalIgnoreCase))
                {
                    selectedItem = 6;
                }

                FragmentManager.
                    BeginTransaction().
                    Replace(NavigationFrame, new GetHelpNavigationFragmentTablet(selectedItem), "lhsGetHelpNav").
                    Commit();
            }
        }
    }
}
