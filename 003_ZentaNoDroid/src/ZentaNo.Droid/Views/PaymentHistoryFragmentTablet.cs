/*
 * This tablet fragment shows payment history and makes sure a bill navigation fragment sits beside
 * it before the base creation runs.
 */
using System;
using ZentaNo.ViewModels;
using Android.Support.V4.App;
using MvvmCross.Droid.Shared.Attributes;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;

namespace ZentaNo.Droid.Views
{
    [MvxFragment(typeof(GenericContainerTwoPanelViewModel), Resource.Id.navigationFrame, false)]
    [Register("zentano.droid.views.PaymentHistoryFragmentTablet")]
    public class PaymentHistoryFragmentTablet : BaseFragment<PaymentHistoryViewModel>
    {
		protected override int FragmentId {
			get {
				return Resource.Layout.fragment_paymenthistory_tablet;
			}
		}

		protected override bool CanBindHud {
			get {
				return false;
			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			var fragment = Activity.SupportFragmentManager.FindFragmentById(Resource.Id.rhsContainer);
			// A missing fragment also counts here, because null?.GetType() is null and therefore
			// differs from the type.
			if(fragment?.GetType() != typeof(MyBillNavigationFragmentTablet))
			{
				// Installed under the tag "lhsMyBillNav", replacing whatever is in
				// NavigationFrame.
				FragmentManager.BeginTransaction().Replace(NavigationFrame, new MyBillNavigationFragmentTablet(3), "lhsMyBillNav").Commit();
			}
			base.OnCreate(savedInstanceState);
		}
    }
}
