/*
 * Shows the services found for the signed-in user, split by account type into tabs with counts,
 * and lets the user accept terms and continue into the logged-in area. Start selects Mobile and
 * starts loading; the load maps the service response into LinkAccountItems, sets IsAccountsLoaded
 * and calls the AccountLoaded callback. MobileCount, HomeCount, BusinessCount and
 * FilteredLinkAccountItems are computed on every read. For that reason the setters of
 * LinkAccountItems and SelectedAccountType raise their change notifications, so views read them
 * again. The remaining commands only navigate: to item details, terms pages, help screens or the
 * logged-in tabs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
	public class LinkAccountStep4ViewModel : BaseValidationViewModel
	{
		protected IUserAccountManager UserAccountManager;
		/// <summary>
		/// Starts empty rather than null, so the counts and the filtered list can be read before
		/// loading ends.
		/// </summary>
		private List<LinkAccountItemViewModel> _linkAccountItems  = new List<LinkAccountItemViewModel>();
		private AccountType _selectedAccountType;
		private bool _termsAndConditions;
		private bool _allowShowMore;
		private bool _isAccountsLoaded;

		public override string GoogleAnalyticsTitle { get { return "We've Found Your Products | Existing Customer Step 4"; } }

		public LinkAccountStep4ViewModel(IUserAccountManager userAccountManager)
		{
			UserAccountManager = userAccountManager;
			Title = "Link Accounts";
		}

		public override void Start()
		{
			SelectedAccountType = AccountType.Mobile;
			// The returned task is not awaited, so Start returns while the load runs; its errors
			// are handled inside GetLinkedAccountsAsync.
			GetLinkedAccountsAsync().ConfigureAwait(false);
		}

		/// <summary>
		/// On any exception LinkAccountItems keeps its old value, IsAccountsLoaded stays false,
		/// AccountLoaded is not called, and a popup matched to the exception type is shown.
		/// </summary>
		public async Task GetLinkedAccountsAsync()
		{
			try
			{
				IsBusy = true;
				// ConfigureAwait(false) lets the code after this await run off the UI thread,
				// including the property setters and the AccountLoaded callback.
				var response = await UserAccountManager.GetAssociatedServicesAsync("LinkAccountStep4ViewModel", "GetLinkedAccountsAsync").ConfigureAwait(false);

				LinkAccountItems = global::AutoMapper.Mapper.Map<List<LinkAccountItemViewModel>>(response);
				IsAccountsLoaded = true;

				// AccountLoaded is optional and is called only after a load that succeeded.
				if (AccountLoaded != null)
				{
					AccountLoaded();
				}
			}
			catch (NotConnectedException exception) { ShowNotConnectedModalPopup(); }
			catch (NotLoggedInException exception) { LoginSessionExpiredCommand.Execute(); }
			catch (WebServiceException exception) { ShowWebServiceErrorModalPopup(exception); }
			catch (Exception exception) { ShowGenericErrorModalPopup(exception); }
			finally { IsBusy = false; }
		}

		public List<LinkAccountItemViewModel> LinkAccountItems
		{
			get { return _linkAccountItems; }
			set
			{
				// SetProperty returns true only when the list reference changes, so assigning the
				// same list raises none of the dependent notifications.
				if (SetProperty(ref _linkAccountItems, value))
				{
					RaisePropertyChanged(() => FilteredLinkAccountItems);
					RaisePropertyChanged(() => MobileCount);
					RaisePropertyChanged(() => HomeCount);
					RaisePropertyChanged(() => BusinessCount);
				}
			}
		}

		public string MobileCount
		{
			get
			{
				// For example, three mobile items give "Mobile (3)" and none gives just "Mobile";
				// HomeCount and BusinessCount follow the same pattern for FixedLine and Business
				// items.
				var count = LinkAccountItems.Count(i => i.AccountType == AccountType.Mobile);
				var countSuffix = "";
				if (count != 0) { countSuffix = " (" + count + ")"; }
				return "Mobile" + countSuffix;
			}
		}

		public string HomeCount
		{
			get
			{
				var count = LinkAccountItems.Count(i => i.AccountType == AccountType.FixedLine);
				var countSuffix = "";
				if (count != 0) { countSuffix = " (" + count + ")"; }
				return "Home" + countSuffix;
			}
		}

		public string BusinessCount
		{
			get
			{
				var count = LinkAccountItems.Count(i => i.AccountType == AccountType.Business);
				var countSuffix = "";
				if (count != 0) { countSuffix = " (" + count + ")"; }
				return "Business" + countSuffix;
			}
		}

		public ObservableCollection<LinkAccountItemViewModel> FilteredLinkAccountItems
		{
			get
			{
				// A new collection is built on each read, holding the items whose type equals
				// SelectedAccountType.
				var list = LinkAccountItems.Where(x => x.AccountType == SelectedAccountType);
				var showMore = AllowShowMore;
				return new ObservableCollection<LinkAccountItemViewModel>(list);
			}
		}

		public AccountType SelectedAccountType
		{
			get { return _selectedAccountType; }
			set
			{
				// Switching type sets AllowShowMore back to true and asks views to read the list
				// again.
				if (SetProperty(ref _selectedAccountType, value))
				{
					AllowShowMore = true;
					RaisePropertyChanged(() => FilteredLinkAccountItems);
					RaisePropertyChanged(() => ShowMoreVisible);
				}
			}
		}

		public string TermsAndConditionsUrl { get { return Constants.TermsAndConditionsUrl; } }

		public Action AccountLoaded { get; set; }

		public bool TermsAndConditions
		{
			get { return _termsAndConditions; }
			set
			{
				if (SetProperty(ref _termsAndConditions, value))
				{
					SetError(() => TermsAndConditions, false);
				}
			}
		}

		public bool AllowShowMore
		{
			get { return _allowShowMore; }
			set { SetProperty(ref _allowShowMore, value); }
		}

		public bool IsAccountsLoaded
		{
			get { return _isAccountsLoaded; }
			set { SetProperty(ref _isAccountsLoaded, value); }
		}

		public bool ShowMoreVisible
		{
			get
			{
				return false;
			}
		}

		private IMvxCommand _showMoreCommand;
		public IMvxCommand ShowMoreCommand
		{
			get
			{
				return _showMoreCommand ?? (_showMoreCommand = new MvxCommand(() =>
				{
					AllowShowMore = false;
					RaisePropertyChanged(() => FilteredLinkAccountItems);
					RaisePropertyChanged(() => ShowMoreVisible);
				}));
			}
		}

		private IMvxCommand _continueCommand;
		public IMvxCommand ContinueCommand
		{
			get
			{
				return _continueCommand ?? (_continueCommand = new MvxCommand(() =>
				{
					if (Validate())
					{

						// Neither returned task is awaited, so the navigation below starts
						// straight away.
						var response1 = UserAccountManager.GetAssociatedServicesAsync("LoginViewModel", "ContinueCommand");

						var response2 = UserAccountManager.GetMyProfileAsync("LoginViewModel");

						// The bundle carries NavigationMode set to BackOrInPlace as presentation
						// data.
						ShowViewModel<LoggedInTabViewModel>(null, new MvxBundle(new Dictionary<string, string> {
						{ "NavigationMode", "BackOrInPlace" },
					}));
					}
				}));
			}
		}

		private IMvxCommand _showTsAndCsCommand;

		public IMvxCommand ShowTsAndCsCommand
		{
			get
			{
				return _showTsAndCsCommand ?? (_showTsAndCsCommand = new MvxCommand(() =>
				{
					ShowViewModel<TermsAndConditionsViewModel>();
				}));
			}
		}

		private IMvxCommand _openTAndCCommand;

		public IMvxCommand OpenTAndCCommand
		{
			get
			{
				return _openTAndCCommand ?? (_openTAndCCommand = new MvxCommand(() =>
				{
					// Opens the terms page in a web view with back dismissal and the link's
					// analytics title.
					ShowViewModel<GenericWebViewViewModel>(new { webViewLink = WebViewLink.TermsAndConditions, goBack = GenericWebViewGoBack.JustPopMe, title = WebViewLink.TermsAndConditions.ToAnalyticsTitle(), dismissalType = DismissalType.Back });
				}));
			}
		}

		private IMvxCommand _closeCommand;
		public IMvxCommand CloseCommand
		{
			get
			{
				return _closeCommand ?? (_closeCommand = new MvxCommand(() =>
				{
					Close(this);
				}));
			}
		}

		private IMvxCommand _selectItemCommand;
		public IMvxCommand SelectItemCommand
		{
			get
			{
				// The tapped item itself is passed as the navigation parameter of the detail
				// screen.
				return _selectItemCommand ?? (_selectItemCommand = new MvxCommand<LinkAccountItemViewModel>((vm) =>
				{
					ShowViewModel<LinkAccountItemViewModel>(vm);
				}));
			}
		}

		private IMvxCommand _talkToUsMobileCommand;
		public IMvxCommand TalkToUsMobileCommand
		{
			get
			{
				return _talkToUsMobileCommand ?? (_talkToUsMobileCommand = new MvxCommand<LinkAccountItemViewModel>((vm) =>
				{
					// The logged-in tabs are shown first and the help screen second, so help opens
					// on top of them.
					ShowViewModel<LoggedInTabViewModel>(null, new MvxBundle(new Dictionary<string, string> {
						{ "NavigationMode", "BackOrInPlace" },
					}));
					ShowViewModel<GetHelpViewModel>(new { title = "Talk To Us" });
				}));
			}
		}

		private IMvxCommand _talkToUsCommand;
		public IMvxCommand TalkToUsCommand
		{
			get
			{
				return _talkToUsCommand ?? (_talkToUsCommand = new MvxCommand<LinkAccountItemViewModel>((vm) =>
				{
					ShowViewModel<LoggedInTabViewModel>(null, new MvxBundle(new Dictionary<string, string> {
						{ "NavigationMode", "BackOrInPlace" },
					}));
					// Unlike the mobile variant, this opens the detail help screen by key and then
					// closes this screen.
					ShowViewModel<GetHelpDetailViewModel>(new { key = "Talk To Us" });

					Close(this);
				}));
			}
		}
	}
}
