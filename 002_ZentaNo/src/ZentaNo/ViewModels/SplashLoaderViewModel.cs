/*
 * Runs at app start-up and decides the first screen. Start marks the user logged out, clears
 * cached data and the dashboard notification flag, and checks the server for a newer app version.
 * If a newer version exists, it hands off to the update screen and stops. Otherwise it reads
 * stored credentials when remember-me is set, drops two cached login entries, and routes by the
 * network check and stored settings. The destination is the ONNET tab, a silent login through
 * RememberedLogin, or the logged-out tab. RememberedLogin signs in, loads profile and linked
 * accounts together, saves them to settings and opens the welcome or logged-in screens.
 */
using System;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Splat;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Interfaces;
using Xamarin.Auth;

namespace ZentaNo.ViewModels
{
    public class SplashLoaderViewModel : BaseViewModel
	{
		/// <summary>
		/// These are filled in Start only when remember-me is set and a stored account exists.
		/// RememberedLogin is tried only when both are non-null.
		/// </summary>
		private string username;
		private string password;

		private bool _isFirstOpen;
		private bool _sessionExpired;

		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Splash";
			}
		}

		protected ISecurityManager SecurityManager { get; }
		protected IDeviceManager DeviceManager { get; }
		protected IDeviceInfoService DeviceInfoService { get; }
		protected IUserAccountManager UserAccountManager { get; }

		public SplashLoaderViewModel(ISecurityManager securityManager, IDeviceManager deviceManager,IDeviceInfoService deviceInfoService,IUserAccountManager userAccountManager)
		{
			SecurityManager = securityManager;
			DeviceManager = deviceManager;
			DeviceInfoService = deviceInfoService;
			UserAccountManager = userAccountManager;
		}

		/// <summary>
		/// MvvmCross calls Init with the navigation values before Start, so both flags are set by
		/// the time Start reads them.
		/// </summary>
		public void Init(bool isFirstOpen, bool sessionExpired)
		{
			_isFirstOpen = isFirstOpen;
			_sessionExpired = sessionExpired;
		}

		/// <summary>
		/// As async void, Start is not awaited by its caller, so every failure is handled inside.
		/// Each exception type ends on the logged-out tab except NotLoggedInException, which runs
		/// the session-expired command.
		/// </summary>
		public override async void Start()
		{
			base.Start();

			try
			{
				IsBusy = true;

				SettingsManager.SetIsLoggedIn(false);

				await CacheHelper.ClearCacheAsync();

				SettingsManager.ResetShowDashboardNotification();

				OdaVersionResponse response;

				try
				{
					response = await DeviceManager.IsUpdateRequiredAsync(DeviceInfoService.OperatingSystemShort, nameof(SplashLoaderViewModel));
					// Version compares components numerically, so a server version of 2.10 counts
					// as newer than an app version of 2.9. An equal version falls through to the
					// login routing.
					var currentVersion = new Version(DeviceInfoService.AppVersion);

					if (new Version(response.Payload.Version) > currentVersion)
					{
						ShowViewModel<UpdateRequiredViewModel>(new {description = response.Payload.Description,iosUrl = response.Payload.IosUrl,forceUpdate = response.Payload.ForceUpgrade});
						// Returning here still runs the outer finally, which clears IsBusy. Any
						// failure in the version check, including an unparsable version string, is
						// caught by the empty handler below, and start-up continues as if no
						// update were needed.
						return;
					}
				}
				catch (Exception ex)
				{
				}

				if (SettingsManager.GetRememberMe())
				{
					// Takes the first account stored for that service name. With none, username
					// and password stay null and no silent login is tried.
					var acc = (from account in AccountStore.Create().FindAccountsForService("prirodex") select account).FirstOrDefault();
					username = acc?.Username;
					password = acc?.Properties["Password"];
				}              

				// Removes both cached login entries before any login is attempted below.
				await BlobCache.LocalMachine.Invalidate("login:clientregistrationhandle");
				await BlobCache.LocalMachine.Invalidate("login:usertoken");

				bool isOnnet = await ONNetHelper.CheckOnnet(SettingsManager, SecurityManager, nameof(SplashLoaderViewModel));

				if (isOnnet)
				{
					// Unless this launch is flagged as first open, the first-open setting is
					// cleared; the off-net branch does the same.
					if (!_isFirstOpen)
					{
						SettingsManager.SetIsFirstOpen(false);
					}

					// On-net with the ONNET setting on goes straight to the ONNET tab and ignores
					// stored credentials. Otherwise the same credential check as the off-net
					// branch applies.
					if (SettingsManager.GetONNET())
					{
						ShowViewModel<ONNETTabViewModel>(new { sessionExpired = _sessionExpired });
					}
					else if (username != null && password != null)
					{
						await RememberedLogin();
					}
					else
					{
						ShowViewModel<LoggedOutTabViewModel>(new { sessionExpired = _sessionExpired });
					}
				}
				else
				{
					if (!_isFirstOpen)
					{
						SettingsManager.SetIsFirstOpen(false);
					}

					if (username != null && password != null)
					{
						await RememberedLogin();
					}
					else
					{
						ShowViewModel<LoggedOutTabViewModel>(new { sessionExpired = _sessionExpired });
					}
				}
			}
			catch (NotConnectedException ex)
			{
				ShowViewModel<LoggedOutTabViewModel>();
			}
			catch (NotLoggedInException ex)
			{
				IsBusy = false;
				LoginSessionExpiredCommand.Execute();
			}
			catch (WebException ex)
			{
				ShowViewModel<LoggedOutTabViewModel>();
			}
			catch (Exception ex)
			{
				ShowViewModel<LoggedOutTabViewModel>();
			}
			finally
			{
				IsBusy = false;
			}
		}


        async Task RememberedLogin()
        {
            await UserAccountManager.LoginAsync(username, password, nameof(SplashLoaderViewModel));
            // The cache is cleared a second time, now after the login call.
            await CacheHelper.ClearCacheAsync();
            // Both requests start before either is awaited, so they run concurrently.
            var customerAssociatedServicesAwaitable = UserAccountManager.GetAssociatedAccountsAsync(nameof(SplashLoaderViewModel), nameof(RememberedLogin)); 
            var customerProfileAwaitable = UserAccountManager.GetMyProfileAsync(nameof(SplashLoaderViewModel)); 

            // After Task.WhenAll completes, .Result below cannot block. If either request fails,
            // the first exception is rethrown into Start's handlers.
            await Task.WhenAll(customerAssociatedServicesAwaitable, customerProfileAwaitable);

            SettingsManager.SetProfile(new MyProfile
            {
                FirstName = customerProfileAwaitable.Result.FirstName,
                UserName = customerProfileAwaitable.Result.UserName,
                LastName = customerProfileAwaitable.Result.LastName,
                IdNumber = customerProfileAwaitable.Result.IdNumber,
                IdType = customerProfileAwaitable.Result.IdType
            });
            SettingsManager.SetUserName(username);
            // A remembered login always stores ONNET as false.
            SettingsManager.SetONNET(false);

            // This is true only for a non-null, non-empty list. With no linked accounts,
            // LinkAccountStep1 opens after the tab screen, either here or later through
            // WelcomeViewModel.NextCommand.
            var linkAccount = customerAssociatedServicesAwaitable.Result != null && customerAssociatedServicesAwaitable.Result.Any();

            if (!SettingsManager.GetWelcomeScreenViewed())
            {
                ShowViewModel<WelcomeViewModel>(new { accountsLinked = linkAccount });
            }
            else
            {
                if (!linkAccount)
                {
                    ShowViewModel<LoggedInTabViewModel>();
                    ShowViewModel<LinkAccountStep1ViewModel>();
                }
                else
                {
                    ShowViewModel<LoggedInTabViewModel>();
                }
            }
        }
	}
}
