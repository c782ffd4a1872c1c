/*
 * A tablet fragment for the left-hand help menu. It builds its own GetHelpNavigationViewModel from
 * a selected index and stores that index in Arguments.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Shared.Attributes;
using Android.Widget;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Android.Runtime.Register("zentano.droid.views.GetHelpNavigationFragmentTablet")]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.lhsFrame, false)]
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.lhsFrame, false)]
    public class GetHelpNavigationFragmentTablet
        : BaseFragment<GetHelpNavigationViewModel>
    {
        protected override int FragmentId { get { return Resource.Layout.GetHelpNavigationFragment; } }
        protected override bool CanBindHud => false;

        private int _selectedIndex;


        public GetHelpNavigationFragmentTablet()
        {
            _selectedIndex = 0;
        }

        /// <summary>
        /// The index is also written to Arguments because Android re-creates fragments through the
        /// parameterless constructor, and OnCreate reads the index back from the bundle.
        /// </summary>
        public GetHelpNavigationFragmentTablet(int selectedIndex)
        {
            _selectedIndex = selectedIndex;
            var args = new Bundle();
            args.PutInt("selectedIndex", selectedIndex);
            Arguments = args;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (Arguments != null)
                _selectedIndex = Arguments.GetInt("selectedIndex", _selectedIndex);
            // A fresh view model is built here in OnCreate, before OnCreateView binds it,
            // replacing any view model supplied by MvvmCross.
            ViewModel = new GetHelpNavigationViewModel(_selectedIndex);
        }
    }

}
