/*
 * Fetches menu items from a public endpoint. It picks the menu set from the login and onnet state
 * and describes the device in the request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Platform;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Managers;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public class MenuService : BaseService, IMenuService
	{
		public const string GET_MENU_ITEMS = JAG_PUBLIC + "getMenuItems";

		private ISettingsManager _settingsManager;
		/// <summary>
		/// Resolved from the container on first read and cached in _settingsManager for later
		/// calls.
		/// </summary>
		protected ISettingsManager SettingsManager {
			get {
				if (_settingsManager == null) {
					_settingsManager = Mvx.Resolve<ISettingsManager>();
				}
				return _settingsManager;
			}
		}
			
		public MenuService(IRestService restService) : base(restService)
		{
		}

		public async Task<GetMenuItemsResponse> GetMenuItemsAsync(string viewName)
		{
			IDeviceInfoService deviceInfoService = Mvx.Resolve<IDeviceInfoService> ();
			Dictionary<string, object> parameters = new Dictionary<string, object>();

			// Logged-in state takes priority: the onnet setting is read only when no user is
			// signed in, and the pre-login name applies when neither holds.
			if (Utilities.IsLoggedIn ()) {
				parameters.Add ("appName", "prirodex-post-login");
			} else if (SettingsManager.GetONNET ())
			{
				parameters.Add ("appName", "prirodex-onnet-post-login");
			}else {
				parameters.Add ("appName", "prirodex-pre-login");
			}
			parameters.Add ("deviceType", "mobile");
			parameters.Add ("OSVersion", deviceInfoService.OperatingSystemVersion);
			parameters.Add("os", deviceInfoService.OperatingSystemShort);
			parameters.Add ("menuVersion", 1);
			parameters.Add ("build", deviceInfoService.AppVersion);
			parameters.Add ("bundleName", "za.co.prirodex.mad");

			// Adds version 2 directly rather than through AddParamsVersion, whose default is 1;
			// doing both would throw on the duplicate key.
			parameters.Add ("version", 2);

			return await RestService.PostAsync<GetMenuItemsResponse>(GET_MENU_ITEMS, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}
	}
}
