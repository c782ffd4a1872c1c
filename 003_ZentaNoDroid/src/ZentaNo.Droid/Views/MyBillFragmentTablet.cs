/*
 * This tablet fragment shows the bill list inside the navigationFrame of LoggedInTabViewModel.
 * While its view is built, it puts a static left-hand fragment into the navigation frame and binds
 * the recycler view to the view model's bills, item command and empty state. It also supplies a
 * refresh menu that runs the view model's refresh.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Helpers;
using ZentaNo.ViewModels;
using Android.Support.V4.App;
using MvvmCross.Plugins.Visibility;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.navigationFrame, false)]
	[Register("zentano.droid.views.MyBillFragmentTablet")]
	public class MyBillFragmentTablet : BaseFragment<MyBillViewModel>
    {
		protected override int FragmentId {
			get {
				return Resource.Layout.fragment_mybill_tablet;
			}
		}

		protected override bool CanBindHud {
			get {
				return false;
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            var view = base.OnCreateView(inflater, container, savedInstanceState);
			// runs the provided transaction on the provided frame (static)
			HasOptionsMenu = true;
			// Replaces whatever is in NavigationFrame, under the tag "lhsMyBill", each time the
			// view is created.
			FragmentManager.BeginTransaction().Replace(NavigationFrame, new StaticLeftSideFragmentTablet("mybill"), "lhsMyBill").Commit();

            var recyclerView = view.FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.recyclerView);

            var set = this.CreateBindingSet<MyBillFragmentTablet, MyBillViewModel>();

			// Bills feed the list, and a tapped item runs ShowItemCommand.
			set.Bind(recyclerView).For(r => r.ItemsSource).To(vm => vm.Bills).TwoWay();
            set.Bind(recyclerView).For(r => r.ItemClick).To(vm => vm.ShowItemCommand);
			// The converter inverts the value, so the list is hidden while NoProducts is true and
			// shown while it is false.
			set.Bind(recyclerView).For(r => r.Visibility).To(vm => vm.NoProducts).WithConversion(new MvxInvertedVisibilityValueConverter()).TwoWay();

            set.Apply();

            return view;
        }

		public override void OnResume()
		{
			base.OnResume();
			// InForeGround is set to true on every resume.
			ViewModel.InForeGround = true;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			if(menu != null)
			{
				// Clears the menu first so the refresh items are not added again on top of earlier
				// ones.
				menu.Clear();
			}

			inflater.Inflate(Resource.Menu.refresh_main, menu);
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Refresh runs for any selected item, whichever one it is.
			ViewModel.RefreshCommand.Execute();

			return base.OnOptionsItemSelected(item);
		}
	}
}
