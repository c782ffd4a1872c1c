/*
 * Shared base for the app's MvvmCross view models. It holds bindable busy and title state,
 * resolves services from the Mvx container when first needed, and gives subclasses modal popups,
 * session-clearing commands and navigation commands. Most popup helpers go through the static
 * ShowModalPopup, which hides any open popup before showing the new one, and each instance helper
 * runs that call on the main thread. The log-out and session-expired commands clear, in order, the
 * cache, the profile, the remember-me flag, the stored credentials and the cookies before they may
 * return to the splash screen. The back and close commands do not navigate themselves; they send
 * presentation hints that the presenter acts on.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Platform;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using Newtonsoft.Json.Linq;
using ZentaNo.Enumerations;
using System.Net;
using System.Net.Http;
using Akavache;
using System.Reactive.Linq;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
	public abstract class BaseViewModel : MvxViewModel, INavigateViewModel, ITitleable
	{
		/// <summary>
		/// Each concrete view model must supply this fixed string; the forgot-password screens
		/// return constant names.
		/// </summary>
		public abstract string GoogleAnalyticsTitle { get; }

		/// <summary>
		/// Default text used until a subclass assigns Title, as the forgot-password screens do.
		/// </summary>
		private string _title = "Prirodex";

		private string _subTitle = "Purchase data bundles using either your mobile airtime, spend limit or credit card.";

		/// <summary>
		/// Resolved from the Mvx container on first read and cached in the field, so later reads
		/// reuse the same instance; Versioning, SettingsManager and MvxViewModelLoader below use
		/// the same lazy pattern.
		/// </summary>
		private ISharedInboxMessageCountHelper _sharedInboxMessageCountHelper;
		public ISharedInboxMessageCountHelper SharedInboxMessageCountHelper
		{
			get { return _sharedInboxMessageCountHelper ?? (_sharedInboxMessageCountHelper = Mvx.Resolve<ISharedInboxMessageCountHelper>()); }
		}

		private IVersioning _versioning;
		protected IVersioning Versioning
		{
			get { return _versioning ?? (_versioning = Mvx.Resolve<IVersioning>()); }
		}

		private ISettingsManager _settingsManager;
		protected ISettingsManager SettingsManager
		{
			get { return _settingsManager ?? (_settingsManager = Mvx.Resolve<ISettingsManager>()); }
		}

		private IMvxViewModelLoader _mvxViewModelLoader;
		protected IMvxViewModelLoader MvxViewModelLoader
		{
			get { return _mvxViewModelLoader ?? (_mvxViewModelLoader = Mvx.Resolve<IMvxViewModelLoader>()); }
		}

		private bool _isBusy = false;
		/// <summary>
		/// Virtual so subclasses can override it; SetProperty raises the change notification only
		/// when the value actually differs.
		/// </summary>
		public virtual bool IsBusy
		{
			get { return _isBusy; }
			set
			{ SetProperty(ref _isBusy, value); }
		}

		private bool _isBusyAction = false;
		public bool IsBusyAction
		{
			get { return _isBusyAction; }
			set
			{ SetProperty(ref _isBusyAction, value); }
		}

		public string Title
		{
			get { return _title; }
			set { SetProperty(ref _title, value); }
		}

		public string SubTitle
		{
			get { return _subTitle; }
			set { SetProperty(ref _subTitle, value); }
		}



		/// <summary>
		/// Static, so it does no thread marshalling itself, which is why the instance helpers wrap
		/// it in InvokeOnMainThread. An empty iconImagePath is sent as a null icon, so both the
		/// default and an explicit empty string show no icon; any other value, null included, is
		/// passed through as given.
		/// </summary>
		protected static void ShowModalPopup(string title, string message, object contentView = null, bool showBottomClose = false, string iconImagePath = "")
		{
			var modalPopup = Mvx.Resolve<IModalPopup>();

			// Closing the current popup first keeps one popup on screen: a new call replaces the
			// one already showing.
			BaseViewModel.HideModalPopup();

			if (iconImagePath == "")
				modalPopup.ShowModalPopup(title, message, null, null, contentView, null, showBottomClose);
			else
				modalPopup.ShowModalPopup(title, message, null, iconImagePath, contentView, null, showBottomClose);
		}

		/// <summary>
		/// Works like ShowModalPopup except for the icon test: a path equal to "ico-success.png" is
		/// sent as null, while an empty string and every other value are passed through unchanged.
		/// </summary>
		protected static void confirmationPopup(string title, string message, object contentView = null, bool showBottomClose = false, string iconImagePath = "")
		{
			var modalPopup = Mvx.Resolve<IModalPopup>();

			BaseViewModel.HideModalPopup();

			if(iconImagePath== "ico-success.png")
				modalPopup.ShowModalPopup(title, message, null, null, contentView, null, showBottomClose);
			else
				modalPopup.ShowModalPopup(title, message, null, iconImagePath, contentView, null, showBottomClose);
		}

		protected static void HideModalPopup()
		{
			var modalPopup = Mvx.Resolve<IModalPopup>();
			modalPopup.HideModalPopup();
		}

		protected void ShowNotConnectedModalPopup()
		{
			InvokeOnMainThread(() =>
			{
				BaseViewModel.ShowModalPopup("No internet connection", "Please check if your mobile data is switched on or you are connected to a Wi-Fi network.", showBottomClose: true);
			});
		}

		protected void PrirodexNotReachableModalPopup()
		{
			InvokeOnMainThread(() =>
			{
				BaseViewModel.ShowModalPopup("Unable to connect to Prirodex", "Please check your internet connection and try again.", showBottomClose: true);
			});
		}

		protected void OnnetConnectivityLostModalPopup()
		{
            InvokeOnMainThread(() =>
            {
                BaseViewModel.ShowModalPopup("Onnet connectivity lost", "You are no longer onnet. Please reconnect or log in.", showBottomClose: true);
            });
		}

		/// <summary>
		/// The null-conditional operators let a null exception produce an empty title and message
		/// instead of throwing.
		/// </summary>
		protected void ShowWebServiceErrorModalPopup(WebServiceException ex)
		{
			InvokeOnMainThread(() =>
			{
				var message = "";
				message = ex?.Message ?? "";
				BaseViewModel.ShowModalPopup(ex?.Title ?? "", message, showBottomClose: true);
			});
		}

		protected void ShowLoginSessionExpiredModal()
		{
			InvokeOnMainThread(() =>
			{
				BaseViewModel.ShowModalPopup("Your session has expired", "Please log in to continue using post login features.", showBottomClose: true);
			});
		}

		protected void ShowWrongPasswordPopup()
		{
			InvokeOnMainThread(() =>
			{
				BaseViewModel.ShowModalPopup("Invalid credentials", "The username or password entered is incorrect. Please check your credentials, and try again.", showBottomClose: true);
			});
		}

		/// <summary>
		/// A null ex is replaced by a plain Exception, and a null or empty title by "Hi there,".
		/// Only exceptions whose exact runtime type is one of the three listed below show their own
		/// message. The test compares GetType with Equals, so subclasses of those types get the
		/// fixed retry text.
		/// </summary>
		protected void ShowGenericErrorModalPopup(Exception ex = null, string title = null)
		{
			if (ex == null)
			{
				// Example: with no argument, this placeholder's type is plain Exception, which is
				// not one of the three, so the user sees the retry text rather than "An error
				// occurred".
				ex = new Exception("An error occurred");
			}

			var modalTitle = string.IsNullOrEmpty(title) ? "Hi there," : title;

			var type = ex.GetType();

			if (type.Equals(typeof(FriendlyPrirodexException)) || type.Equals(typeof(System.TimeoutException)) || type.Equals(typeof(UnauthorizedException)))
			{
				InvokeOnMainThread(() =>
				{ 
					BaseViewModel.ShowModalPopup(modalTitle, ex.Message, showBottomClose: true); 
				});
			}
			else
			{
				InvokeOnMainThread(() =>
				{
					BaseViewModel.ShowModalPopup(modalTitle, "We are currently encountering a problem retrieving your info. Please try again in a few minutes.", showBottomClose: true);
				});
			}
		}

		//Display actual exception error message
		protected void ShowGenericErrorModalPopup2(Exception ex = null, string title = null)
		{
			// Unlike ShowGenericErrorModalPopup there is no type filter, and a missing exception
			// shows "An error occurred".
			if (ex == null)
			{
				ex = new Exception("An error occurred");
			}

			var modalTitle = string.IsNullOrEmpty(title) ? "Hi there," : title;

			InvokeOnMainThread(() =>
			{ 
				BaseViewModel.ShowModalPopup(modalTitle, ex.Message, showBottomClose: true); 
			});
		}


		protected void ShowSuccessfulModal(string title, string message, string iconImagePath = null)
		{
			InvokeOnMainThread(() =>
			{
                // A null or empty title becomes "Success!"; a null icon path becomes an empty
                // string, which ShowModalPopup treats as no icon.
                BaseViewModel.ShowModalPopup(string.IsNullOrEmpty(title) ? "Success!" : title, message, showBottomClose: true, iconImagePath: iconImagePath ?? "");
			});
		}

	    private IMvxAsyncCommand _doLogOutCommand;
	    public IMvxAsyncCommand DoLogOutCommand
	    {
	        get
	        {
	            // Built once and cached. The steps run in order: clear the cache, delete the
	            // stored profile, turn off remember-me, delete the saved credentials, then replace
	            // the cached cookie container with a new empty one.
	            return _doLogOutCommand ?? (_doLogOutCommand = new MvxAsyncCommand(async () =>
	            {
					await CacheHelper.ClearCacheAsync();

                    await SettingsManager.DeleteProfile();
                    SettingsManager.SetRememberMe(false);
                    Mvx.Resolve<IUserAccountManager>().DeleteCredentials();
                    Mvx.Resolve<ICookieContainerCache>().SetCookieContainer(new CookieContainer());

                    // The splash screen is shown only when SettingsManager still reports a
                    // logged-in state after the profile is deleted; otherwise the command ends
                    // without navigating.
                    if (SettingsManager.IsLoggedIn())
                        ShowViewModel<SplashLoaderViewModel>();
	            }));
	        }
	    }

	    private IMvxAsyncCommand _loginSessionExpiredCommand;
	    public IMvxAsyncCommand LoginSessionExpiredCommand
	    {
	        get
	        {
	            // Runs the same clearing sequence as DoLogOutCommand; the only difference is that
	            // the splash screen receives sessionExpired = true.
	            return _loginSessionExpiredCommand ?? (_loginSessionExpiredCommand = new MvxAsyncCommand(async () =>
	            {
					await CacheHelper.ClearCacheAsync();

					await SettingsManager.DeleteProfile ();
					SettingsManager.SetRememberMe(false);

					Mvx.Resolve<IUserAccountManager>().DeleteCredentials();

					Mvx.Resolve<ICookieContainerCache>().SetCookieContainer(new CookieContainer());

					if (SettingsManager.IsLoggedIn())
						ShowViewModel<SplashLoaderViewModel>(new { sessionExpired = true });
	            }));
	        }
	    }

		private IMvxAsyncCommand _showLogIssueCommand;
		public IMvxAsyncCommand ShowLogIssueCommand
		{
			get
			{
				return _showLogIssueCommand ?? (_showLogIssueCommand = new MvxAsyncCommand(async () =>
					{
						// The cache is cleared before the fault screen is shown.
						await CacheHelper.ClearCacheAsync();
						ShowViewModel<LogAFaultViewModel>();
					}));
			}
		}

		/// <summary>
		/// Each back command is created lazily and cached. It sends a ClosePresentationHint whose
		/// CloseType tells the presenter how far to pop, and the presenter, not this class, changes
		/// the stack.
		/// </summary>
		private IMvxCommand _goBack;
		public IMvxCommand GoBack
		{
			get
			{
				return _goBack ?? (_goBack = new MvxCommand(() =>
				{
					ChangePresentation(new ClosePresentationHint { CloseType = CloseType.Pop });
				}));
			}
		}

		private IMvxCommand _goBack2;
		public IMvxCommand GoBack2
		{
			get
			{
				return _goBack2 ?? (_goBack2 = new MvxCommand(() =>
					{
                        ChangePresentation(new ClosePresentationHint { CloseType = CloseType.Pop2 });
					}));
			}
		}


		private IMvxCommand _goBackToRoot;
		public IMvxCommand GoBackToRoot
		{
			get
			{
				return _goBackToRoot ?? (_goBackToRoot = new MvxCommand(() =>
				{
                    ChangePresentation(new ClosePresentationHint { CloseType = CloseType.PopToRoot });
				}));
			}
		}

		private IMvxCommand _goBackToCommandCentre;
		public IMvxCommand GoBackToCommandCentre
		{
			get
			{
				return _goBackToCommandCentre ?? (_goBackToCommandCentre = new MvxCommand(() =>
					{
                        ChangePresentation(new ClosePresentationHint { CloseType = CloseType.PopToCommandCentre });
					}));
			}
		}

        /// <summary>
        /// Public wrapper around the protected ShowViewModel, so code outside the view model can
        /// start parameterless navigation.
        /// </summary>
        public void NavigateTo<TViewModel>() where TViewModel : IMvxViewModel
        {
            ShowViewModel<TViewModel>();
        }

        /// <summary>
        /// Unlike the ClosePresentationHint commands above, this command and the two after it send
        /// a BackPresentationHint that carries a BackNavigation value.
        /// </summary>
        private IMvxCommand _navigateBackCommand;
        public IMvxCommand NavigateBackCommand
        {
            get
            {
                return _navigateBackCommand ?? (_navigateBackCommand = new MvxCommand(() =>
                {
                    ChangePresentation(new BackPresentationHint() { BackType = BackNavigation.Back });
                }));
            }
        }

        private IMvxCommand _navigateRestartProcessCommand;
        public IMvxCommand NavigateRestartProcessCommand
        {
            get
            {
                return _navigateRestartProcessCommand ?? (_navigateRestartProcessCommand = new MvxCommand(() =>
                {
                    ChangePresentation(new BackPresentationHint() { BackType = BackNavigation.RestartProcess });
                }));
            }
        }

        private IMvxCommand _navigateCloseProcessCommand;
        public IMvxCommand NavigateCloseProcessCommand
        {
            get
            {
                return _navigateCloseProcessCommand ?? (_navigateCloseProcessCommand = new MvxCommand(() =>
                {
                    ChangePresentation(new BackPresentationHint() { BackType = BackNavigation.CloseProcess });
                }));
            }
        }

        /// <summary>
        /// Loads a child view model lazily into the caller's own field. If the ref field is already
        /// set, it is returned unchanged; otherwise a default request with no saved state is loaded
        /// and written back through the ref. If the loader returns something that is not a
        /// TViewModel, the as cast stores null and the next call loads again.
        /// </summary>
        protected TViewModel CreateViewModel<TViewModel>(ref TViewModel viewModel) where TViewModel : class, IMvxViewModel
        {
            if (viewModel != null)
                return viewModel;

            var request = MvxViewModelRequest.GetDefaultRequest(typeof(TViewModel));
            return viewModel = MvxViewModelLoader.LoadViewModel(request, null) as TViewModel;
        }

		private IMvxCommand _notYetImplementedCommand;
		public IMvxCommand NotYetImplementedCommand
		{
			get
			{
				// Placeholder command for unbuilt features; it shows a popup on the main thread
				// and does nothing else.
				return _notYetImplementedCommand ?? (_notYetImplementedCommand = new MvxCommand (() => {
					InvokeOnMainThread (() => {
						BaseViewModel.ShowModalPopup ("Not yet implemented", "This feature has yet to be implemented");});
				}));
			}
		}
	}
}
