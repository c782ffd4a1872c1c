/*
 * Shows the account total for the bill in the generic container and adds a toolbar menu that leads
 * to account settings. The view model's IsViewLoading flag is raised once the view is created and
 * cleared, along with IsBusy, when the fragment resumes.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.ViewModels;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerViewModel), Resource.Id.ContentFrame, false)]
    [Register("zentano.droid.views.MyBillAccountTotalFragment")]
    public class MyBillAccountTotalFragment : BaseFragment<MyBillAccountTotalViewModel>
    {
        protected override int FragmentId => Resource.Layout.MyBillAccountTotalView;

        protected override bool CanBindHud => false;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Without this, Android would not call OnCreateOptionsMenu for this fragment.
            HasOptionsMenu = true;
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();

            // This runs after OnViewCreated, so it clears the loading flag set there once the
            // screen is visible.
            ViewModel.IsViewLoading = false;
            ViewModel.IsBusy = false;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            ViewModel.IsViewLoading = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // The menu is cleared first so items left by the host or an earlier fragment are not
            // shown next to the billing history menu.
            if (menu != null)
                menu.Clear();

            inflater.Inflate(Resource.Menu.billing_history, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every menu item, whichever is tapped, runs the account settings navigation.
            ViewModel.NavigateToAccountSettingsCommand.Execute();

            return base.OnOptionsItemSelected(item);
        }
    }
}
