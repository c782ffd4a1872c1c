/*
 * Drives the tablet navigation strip of the bill section. Three selection flags mark which of
 * account total, current bill or payment history is active, and commands show each screen and move
 * the mark. SetSelectedIndex clears all three before setting one, so at most one is true at a
 * time. Account settings has a command but no selection state, since AccountSettingsIsSelected is
 * fixed at false.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels
{
	public class MyBillNavigationTabletViewModel : BaseViewModel
	{
		private bool _accountTotalIsSelected;
		private bool _currentBillIsSelected;
		private bool _paymentHistoryIsSelected;

		public override string GoogleAnalyticsTitle { get { return ""; } }

		public MyBillNavigationTabletViewModel(int selectedIndex)
		{
			// Read once here; this class never refreshes it.
			IsLoggedIn = Utilities.IsLoggedIn();

			// The fields start false, so setting one is enough. An index outside 0 to 2, such as
			// 5, falls to the default and selects account total.
			switch (selectedIndex)
			{
				case 0: AccountTotalIsSelected    = true; break;
				case 1: CurrentBillIsSelected     = true; break;
				case 2: PaymentHistoryIsSelected  = true; break;

				default:  AccountTotalIsSelected  = true; break;
			}
		}

		public void SetSelectedIndex(int selectedIndex)
		{
			AccountTotalIsSelected = false;
			CurrentBillIsSelected = false;
			PaymentHistoryIsSelected = false;

			// Unlike the constructor there is no default, so an index such as 5 leaves all three
			// flags false.
			switch (selectedIndex)
			{
				case 0: AccountTotalIsSelected    = true; break;
				case 1: CurrentBillIsSelected     = true; break;
				case 2: PaymentHistoryIsSelected  = true; break;
			}
		}

		public bool AccountTotalIsSelected
		{
			get { return _accountTotalIsSelected; }
			set { SetProperty(ref _accountTotalIsSelected, value); }
		}

		public bool CurrentBillIsSelected
		{
			get { return _currentBillIsSelected; }
			set { SetProperty(ref _currentBillIsSelected, value); }
		}

		public bool PaymentHistoryIsSelected
		{
			get { return _paymentHistoryIsSelected; }
			set { SetProperty(ref _paymentHistoryIsSelected, value); }
		}

		public bool AccountSettingsIsSelected
		{
			get { return false;}
		}

		public bool IsLoggedIn { get; set; }

		public override void Start()
		{
			base.Start();
		}

		private MvxCommand _accountTotalCommand;

		public MvxCommand AccountTotalCommand
		{
			get
			{
				return _accountTotalCommand ?? (_accountTotalCommand = new MvxCommand(() =>
				{
					// This command shows the screen before moving the selection; the other two
					// move it first.
					ShowViewModel<MyBillAccountTotalViewModel>();
					SetSelectedIndex(0);
				}));
			}
		}

		private MvxCommand _currentBillCommand;

		public MvxCommand CurrentBillCommand
		{
			get
			{
				return _currentBillCommand ?? (_currentBillCommand = new MvxCommand(() =>
				{
					SetSelectedIndex(1);
					ShowViewModel<CurrentBillViewModel>();
				}));
			}
		}

		private MvxCommand _paymentHistoryCommand;

		public MvxCommand PaymentHistoryCommand
		{
			get
			{
				return _paymentHistoryCommand ?? (_paymentHistoryCommand = new MvxCommand(() =>
				{
					SetSelectedIndex(2);
					ShowViewModel<PaymentHistoryViewModel>();
				}));
			}
		}

		private MvxCommand _accountSettingsCommand;

		public MvxCommand AccountSettingsCommand
		{
			get
			{
				return _accountSettingsCommand ?? (_accountSettingsCommand = new MvxCommand(() =>
				{
					// No selection flag changes here, so the previously marked tab keeps its mark.
					ShowViewModel<AccountSettingsViewModel>();
				}));
			}
		}
	}
}
