/*
 * Shows an update prompt using the description, iOS URL and force flag passed in through Init.
 * ContinueCommand then chooses the next screen. It runs the ONNET check through ONNetHelper. It
 * opens the ONNET tab only when that check passes and the stored ONNET setting is true. Failures
 * send the user to the logged-out tab, except NotLoggedInException, which runs DoLogOutCommand.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using System.Net;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
	public class UpdateRequiredViewModel : BaseViewModel
	{
		string _description;
		bool _forceUpdate;
		string _iosUrl;

		IMvxCommand _showGenericErrorCommand;
		IMvxAsyncCommand _continueCommand;

        //Analytics
	    public override string GoogleAnalyticsTitle { get { return "UpdateRequired"; } }

		protected ISecurityManager SecurityManager { get; }

		public UpdateRequiredViewModel(ISecurityManager securityManager)
		{
			SecurityManager = securityManager;
		}

		public string Description
		{
			get { return _description; }
			set { SetProperty(ref _description, value); }
		}

		public bool ForceUpdate
		{
			get { return _forceUpdate; }
			set { SetProperty(ref _forceUpdate, value); }
		}

		public string IosUrl
		{
			get { return _iosUrl; }
			set { SetProperty(ref _iosUrl, value); }
		}

		/// <summary>
		/// MvvmCross matches these navigation parameters by name. The values are stored exactly as
		/// received.
		/// </summary>
		public void Init(string description, string iosUrl, bool forceUpdate) 
        {
			Description = description;
			IosUrl= iosUrl;
            ForceUpdate = forceUpdate;
			}
        public IMvxCommand ShowGenericErrorCommand => _showGenericErrorCommand ?? (_showGenericErrorCommand = new MvxCommand(() =>
        {
            ShowGenericErrorModalPopup();
        }));

        /// <summary>
        /// The command is created once and cached. Every path other than a passed check with ONNET
        /// set to true, and a NotLoggedInException, ends on LoggedOutTabViewModel.
        /// </summary>
        public IMvxAsyncCommand ContinueCommand => _continueCommand ?? (_continueCommand = new MvxAsyncCommand(async () =>
		{
			try
			{
				IsBusy = true;
                if (await ONNetHelper.CheckOnnet(SettingsManager, SecurityManager, nameof(SplashLoaderViewModel)))
                        {
					if (SettingsManager.GetONNET())
					{
						ShowViewModel<ONNETTabViewModel>();
					}
					else
					{
						ShowViewModel<LoggedOutTabViewModel>();
					}
				}
				else
				{
					ShowViewModel<LoggedOutTabViewModel>();
				}
				// There is no finally block, so IsBusy is cleared here on success and again in
				// each catch.
				IsBusy = false;
			}
			catch (NotConnectedException)
			{
				IsBusy = false;
				ShowViewModel<LoggedOutTabViewModel>();
			}
			catch (NotLoggedInException)
			{
				IsBusy = false;
				DoLogOutCommand.Execute();
			}
			catch (WebException we)
			{
				IsBusy = false;
				ShowViewModel<LoggedOutTabViewModel>();
			}
			catch (Exception ex)
			{
				IsBusy = false;
				ShowViewModel<LoggedOutTabViewModel>();
			}
		}));
	}
}
