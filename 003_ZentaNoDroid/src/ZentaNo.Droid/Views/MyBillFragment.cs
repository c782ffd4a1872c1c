/*
 * Tab fragment for the user's bill, shown in content_frame under LoggedInTabViewModel. It shows a
 * refresh menu whose selection runs the view model's RefreshCommand, and it marks the view model
 * as in the foreground on each resume.
 */
using System.Timers;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [Register("zentano.droid.views.MyBillFragment")]
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.content_frame, false)]
    public class MyBillFragment : BaseFragment<MyBillViewModel>
    {
        protected override int FragmentId => Resource.Layout.mybill_fragment;

        /// <summary>
        /// Turns off the base fragment's HUD binding for this view.
        /// </summary>
        protected override bool CanBindHud => false;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Needed so the host calls OnCreateOptionsMenu and OnOptionsItemSelected for this
            // fragment.
            HasOptionsMenu = true;

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            ViewModel.InForeGround = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Clears the existing entries first, so only the refresh menu is shown.
            menu?.Clear();
            inflater.Inflate(Resource.Menu.refresh_menu, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Runs the refresh for any selected item, without checking its id.
            ViewModel.RefreshCommand.Execute();

            return base.OnOptionsItemSelected(item);
        }
    }
}
