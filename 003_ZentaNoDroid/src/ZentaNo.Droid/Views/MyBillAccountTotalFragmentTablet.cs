/*
 * Holds two tablet fragments for the my-bill area. When created, each puts a
 * MyBillNavigationFragmentTablet with argument 0 in the navigation pane unless one is already
 * there, and only then runs the base creation. The account-total fragment sets IsViewLoading once
 * its view exists and clears it, together with IsBusy, on resume. The product-wallet fragment
 * decorates its list and marks its view model as in the foreground on resume.
 */
using System;
using Newtonsoft.Json;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using ZentaNo.Droid.Controls;
using ZentaNo.Droid.Helpers;
using ZentaNo.Droid.Views;
using ZentaNo.ViewModels;
using Android.Widget;
using ZentaNo.Droid.Adapters;
using Java.Lang;
using static Android.Support.V4.View.ViewPager;
using static Android.Support.V7.Widget.RecyclerView;

namespace ZentaNo.Droid.Views
{
    /* Tablet */
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.FragmentContainerTablet)]
    [Register("zentano.droid.views.MyBillAccountTotalFragmentTablet")]
    public class MyBillAccountTotalFragmentTablet : BaseFragment<MyBillAccountTotalViewModel>
    {
        protected override int FragmentId => Resource.Layout.my_bill_account_total_fragment;

        protected override bool CanBindHud => false;

        public override void OnCreate(Bundle savedInstanceState)
        {

            // An empty pane yields null, which also fails the type test, so the first show fills
            // the pane as well.
            Fragment myBillAccountTotalFragment = Activity.SupportFragmentManager.FindFragmentById(Resource.Id.NavigationListView);
            if (myBillAccountTotalFragment?.GetType() != typeof(MyBillNavigationFragmentTablet))
            {
                FragmentManager.BeginTransaction().Replace(NavigationFrame, new MyBillNavigationFragmentTablet(0), "lhsMyBillNav").Commit();
            }
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {

            base.OnResume();

            // OnViewCreated runs before OnResume, so IsViewLoading is true only between view
            // creation and resume; IsBusy is also reset here each time the fragment resumes.
            ViewModel.IsViewLoading = false;
            ViewModel.IsBusy = false;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            ViewModel.IsViewLoading = true;
        }
    }

    /* Shared */
    /* This fragment is used both for onnet products and loggedin account details */
    [MvxFragment(typeof(LoggedInTabViewModel), Resource.Id.FragmentContainerTablet, true)]
    [MvxFragment(typeof(ONNETTabViewModel), Resource.Id.FragmentContainerTablet, false)]
    [Register("zentano.droid.views.MyBillProductWalletFragmentTablet")]
    public class MyBillProductWalletFragmentTablet : BaseFragment<MyBillProductWalletViewModel>
    {
        protected override int FragmentId => Resource.Layout.my_bill_products_wallets_fragment;

        protected override bool CanBindHud => false;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Adds WhiteItemDecoration, built with the hosting activity, to the product and wallet
            // list found in the inflated layout.
            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.MyBillProductWalletListView);
            recyclerView.AddItemDecoration(new Controls.WhiteItemDecoration(Activity));

            return view;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            // The same pane check as the account-total fragment; both pass 0 to the navigation
            // fragment under the same tag.
            Fragment myBillProductWalletFragment = Activity.SupportFragmentManager.FindFragmentById(Resource.Id.NavigationListView);
            if (myBillProductWalletFragment?.GetType() != typeof(MyBillNavigationFragmentTablet))
            {
                FragmentManager.BeginTransaction().Replace(NavigationFrame, new MyBillNavigationFragmentTablet(0), "lhsMyBillNav").Commit();
            }
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Marks the view model as in the foreground each time the fragment resumes.
            ViewModel.InForeGround = true;    
        }
    }
}
