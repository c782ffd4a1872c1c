/*
 * Keeps each setting either in the platform user settings, through fixed keys, or in a field of
 * this instance. Persisted values are read on every call, so they are never held here. In-memory
 * values are lost when this instance is, and DeleteProfile clears only part of them.
 */
using System.Net;
using System.Threading.Tasks;
using MvvmCross.Platform;
using ZentaNo.Enumerations;
using ZentaNo.Interfaces;
using ZentaNo.Models;

namespace ZentaNo.Managers
{
	/// <summary>
	/// The app's settings. What must outlive the app (remember me, the last user name, what the user has seen) is kept
	/// in the platform's <see cref="IUserSettings"/>; what belongs to the running session (login, profile, ONNET,
	/// cookies, the open tab) is kept in memory.
	/// </summary>
	public class SettingsManager : ISettingsManager
	{
		/// <summary>
		/// Stored key names; changing one leaves any value saved under the old name unread.
		/// </summary>
		const string RememberMeKey = "RememberMe";
		const string UserNameKey = "UserName";
		const string LastUsernameKey = "LastUsername";
		const string ServerBaseUrlKey = "ServerBaseURL";
		const string HasOpenedBeforeKey = "HasOpenedBefore";
		const string HasSeenTutorialKey = "HasSeenTutorial";
		const string WelcomeScreenViewedKey = "WelcomeScreenViewed";
		const string FavoriteProductKey = "FavoriteProduct";

		IUserSettings _userSettings;
		/// <summary>
		/// IUserSettings is resolved on first use, not in a constructor, so this manager can exist
		/// before that service is registered.
		/// </summary>
		IUserSettings UserSettings => _userSettings ?? (_userSettings = Mvx.Resolve<IUserSettings>());

		bool _isLoggedIn;
		MyProfile _profile;
		string _msisdn;
		bool _isONNET;
		string _password;
		bool _hasLinkedAccounts;
		CurrentTab _tabState;
		string _debugSessionId;
		/// <summary>
		/// Starts true; ResetShowDashboardNotification returns it to this value.
		/// </summary>
		bool _showDashboardNotification = true;
		CookieContainer _cookies;

		public void SetIsLoggedIn(bool isLoggedIn) => _isLoggedIn = isLoggedIn;
		public bool IsLoggedIn() => _isLoggedIn;

		public bool GetRememberMe() => UserSettings.GetBoolSetting(RememberMeKey);
		public void SetRememberMe(bool rememberMe) => UserSettings.SetBoolSetting(RememberMeKey, rememberMe);

		public void SetProfile(MyProfile myProfile) => _profile = myProfile;
		public void ClearProfile() => _profile = null;
		public MyProfile GetProfile() => _profile;

		/// <summary>
		/// Clears only the profile, MSISDN and linked-accounts flag. Login state, password, ONNET,
		/// cookies, tab and debug session id stay.
		/// </summary>
		public Task DeleteProfile()
		{
			ClearProfile();
			_msisdn = null;
			_hasLinkedAccounts = false;
			return Task.CompletedTask;
		}

		public void SetMSISDN(string msisdn) => _msisdn = msisdn;
		public string GetMSISDN() => _msisdn;

		public void SetONNET(bool isONNET) => _isONNET = isONNET;
		public bool GetONNET() => _isONNET;

		public void SetServerBaseURL(string url) => UserSettings.SetStringSetting(ServerBaseUrlKey, url);
		public string GetServerBaseURL() => UserSettings.GetStringSetting(ServerBaseUrlKey);

		public void SetUserName(string username) => UserSettings.SetStringSetting(UserNameKey, username);
		/// <summary>
		/// The password is held only in memory, while the user name is persisted.
		/// </summary>
		public void SetPassword(string password) => _password = password;
		public string GetUserName() => UserSettings.GetStringSetting(UserNameKey);
		public string GetPassword() => _password;

		public void SetHasLinkedAccounts(bool linkedAccounts) => _hasLinkedAccounts = linkedAccounts;
		public bool GetHasLinkedAccounts() => _hasLinkedAccounts;

		/// <summary>
		/// The stored flag is the inverse of the first-open flag: SetIsFirstOpen(false) stores
		/// true, after which GetIsFirstOpen returns false.
		/// </summary>
		public bool GetIsFirstOpen() => !UserSettings.GetBoolSetting(HasOpenedBeforeKey);
		public void SetIsFirstOpen(bool isFirstOpen) => UserSettings.SetBoolSetting(HasOpenedBeforeKey, !isFirstOpen);

		public void SetTabState(CurrentTab currentTab) => _tabState = currentTab;
		public CurrentTab GetTabState() => _tabState;

		public string GetDebugSessionId() => _debugSessionId;
		public void SetDebugSessionId(string sessionId) => _debugSessionId = sessionId;

		public string GetFavoriteProduct() => UserSettings.GetStringSetting(FavoriteProductKey);
		/// <summary>
		/// Whatever string is passed is stored under the favourite-product key.
		/// </summary>
		public void SetFavoriteProduct(string phoneNumber) => UserSettings.SetStringSetting(FavoriteProductKey, phoneNumber);

		public bool GetHasSeenTutorial() => UserSettings.GetBoolSetting(HasSeenTutorialKey);
		public void SetHasSeenTutorial(bool tutorialSeen) => UserSettings.SetBoolSetting(HasSeenTutorialKey, tutorialSeen);

		public bool GetShowDashboardNotification() => _showDashboardNotification;
		public void ResetShowDashboardNotification() => _showDashboardNotification = true;
		public void SetShowDashboardNotification(bool shouldShow) => _showDashboardNotification = shouldShow;

		public bool GetWelcomeScreenViewed() => UserSettings.GetBoolSetting(WelcomeScreenViewedKey);
		public void SetWelcomeScreenViewed(bool welcomeScreenViewed) => UserSettings.SetBoolSetting(WelcomeScreenViewedKey, welcomeScreenViewed);

		/// <summary>
		/// Cookies last only as long as this instance.
		/// </summary>
		public void SetCookies(CookieContainer cookieContainer) => _cookies = cookieContainer;
		public CookieContainer GetCookies() => _cookies;

		public string GetLastUsername() => UserSettings.GetStringSetting(LastUsernameKey);
		public void SetLastUsername(string username) => UserSettings.SetStringSetting(LastUsernameKey, username);
	}
}
