/*
 * Drives the tablet bill-section side menu, highlighting one of its three items (account total,
 * current bill, payment history) from the view model's selection flags. A selected index comes in
 * through the constructor's argument bundle and is read back in OnCreate to build the view model.
 * OnCreateView then finds the menu views and weakly subscribes to each flag, so every change
 * recolours the menu. OnResume resyncs the index from whichever fragment fills the navigation
 * frame, and OnDestroy releases the three subscriptions.
 */
using System;
using ZentaNo.ViewModels;
using Android.Views;
using Android.OS;
using Android.Runtime;
using ZentaNo.Droid.Controls;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Platform.WeakSubscription;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using System.ComponentModel;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.rhsContainer, false)]
	[Register("zentano.droid.views.MyBillNavigationFragmentTablet")]
	public class MyBillNavigationFragmentTablet : BaseFragment<MyBillNavigationTabletViewModel>
    {
        /// <summary>
        /// Weak-subscription tokens kept so the subscriptions can be disposed in OnDestroy.
        /// </summary>
        IDisposable _accountTotalToken, _currentBillToken, _paymentHistoryToken;

        PrirodexTextView _accountTotalMenuItem;
        PrirodexTextView _currentBillMenuItem;
        PrirodexTextView _paymentHistoryMenuItem;

        /// <summary>
        /// Index meaning, as mapped in OnResume: 0 is account total, 1 is current bill, 2 is
        /// payment history.
        /// </summary>
        private int _selectedIndex = 0;


		protected override int FragmentId {
			get {
				return Resource.Layout.fragment_mybill_navigation_tablet;
			}
		}

		protected override bool CanBindHud {
			get {
				return false;
			}
		}


		/// <summary>
		/// Android recreates fragments through a parameterless constructor and restores only
		/// Arguments, so the index must live in the bundle too.
		/// </summary>
		public MyBillNavigationFragmentTablet()
		{
		}

		/// <summary>
		/// Writing the index into Arguments lets OnCreate recover it after recreation, when this
		/// constructor is not run.
		/// </summary>
		public MyBillNavigationFragmentTablet(int selectedIndex)
		{
			_selectedIndex = selectedIndex;
			var args = new Bundle();
			args.PutInt("selectedIndex", selectedIndex);
			Arguments = args;
		}

		public override void OnCreate(Bundle savedInstanceState){
            base.OnCreate(savedInstanceState);
			// With no Arguments the field's current value stays; new
			// MyBillNavigationFragmentTablet(2) yields Arguments selectedIndex 2, so OnCreate
			// reads 2.
			if (Arguments != null)
				_selectedIndex = Arguments.GetInt("selectedIndex", _selectedIndex);
			// The view model must exist before OnCreateView, which subscribes to its properties.
			ViewModel = new MyBillNavigationTabletViewModel(_selectedIndex);
		}

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

			_accountTotalMenuItem = view.FindViewById<PrirodexTextView>(Resource.Id.accountTotalMenuItem);
			// Any change to this flag reruns AdjustSelectionColors, which repaints all three
			// items, not just this one.
			_accountTotalToken = ViewModel.WeakSubscribe<bool>(() => ViewModel.AccountTotalIsSelected, (sender, args) =>  AdjustSelectionColors());

            _currentBillMenuItem = view.FindViewById<PrirodexTextView>(Resource.Id.currentBillMenuItem);
            _currentBillToken = ViewModel.WeakSubscribe<bool>(() => ViewModel.CurrentBillIsSelected, (sender, args) => AdjustSelectionColors());

            _paymentHistoryMenuItem = view.FindViewById<PrirodexTextView>(Resource.Id.paymentHistoryMenuItem);
            _paymentHistoryToken = ViewModel.WeakSubscribe<bool>(() => ViewModel.PaymentHistoryIsSelected, (sender, args) => AdjustSelectionColors());

			// Paints the initial state, since the handlers only run on later property changes.
			AdjustSelectionColors();
            return view;
        }

		/// <summary>
		/// Each item is checked on its own: a selected one gets purple text and its active icon,
		/// otherwise gray text and the inactive icon.
		/// </summary>
		void AdjustSelectionColors()
		{
			if (ViewModel.AccountTotalIsSelected)
			{
				_accountTotalMenuItem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.purple));
				// The icon goes on the left; zeros leave top, right and bottom without a drawable.
				_accountTotalMenuItem.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.My_Account_Active, 0, 0, 0);
			}
			else
			{
				_accountTotalMenuItem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.inactive_gray));
				_accountTotalMenuItem.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.My_Account_Inactive, 0, 0, 0);
			}

			if (ViewModel.CurrentBillIsSelected)
			{
                _currentBillMenuItem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.purple));
                _currentBillMenuItem.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.Current_Bill_Active, 0, 0, 0);
            }
			else
			{
                _currentBillMenuItem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.inactive_gray));
                _currentBillMenuItem.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.Current_Bill_Inactive, 0, 0, 0);
            }

			if (ViewModel.PaymentHistoryIsSelected)
			{
                _paymentHistoryMenuItem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.purple));
                _paymentHistoryMenuItem.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.Payment_History_Active, 0, 0, 0);
            }
			else
			{
                _paymentHistoryMenuItem.SetTextColor(ContextCompat.GetColorStateList(Context, Resource.Color.inactive_gray));
                _paymentHistoryMenuItem.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.Payment_History_Inactive, 0, 0, 0);
            }
		}

		public override void OnDestroy()
		{
			// Disposing stops the view model from calling back into this fragment after it is
			// destroyed.
			_accountTotalToken.Dispose();
			_accountTotalToken = null;
            _currentBillToken.Dispose();
            _currentBillToken = null;
            _paymentHistoryToken.Dispose();
            _paymentHistoryToken = null;

			base.OnDestroy();
		}

		public override void OnResume()
		{
            // The fragment shown in navigationFrame decides the highlighted item; types not listed
            // leave the selection unchanged.
            var fragment = ((Android.Support.V7.App.AppCompatActivity)Activity).SupportFragmentManager.FindFragmentById(Resource.Id.navigationFrame);
            var fragType = fragment.GetType();
			// Both the account-total and product-wallet screens map to index 0, so either
			// highlights the account total item.
			if (fragType == typeof(MyBillAccountTotalFragmentTablet) || fragType == typeof(MyBillProductWalletFragmentTablet))
			{
				ViewModel.SetSelectedIndex(0);
			}
			else if (fragType == typeof(CurrentBillFragmentTablet))
			{
				ViewModel.SetSelectedIndex(1);
			}
			else if (fragType == typeof(PaymentHistoryFragmentTablet))
			{
				ViewModel.SetSelectedIndex(2);
			}

			base.OnResume();
		}
    }
}
