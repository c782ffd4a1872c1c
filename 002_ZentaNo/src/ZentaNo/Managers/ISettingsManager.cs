/*
 * Declares the app's stored settings and session state, mostly as synchronous getter and setter
 * pairs for login flags, profile, credentials, server URL, tab state, tutorial and notification
 * flags and cookies. DeleteProfile is the only asynchronous member, and the dashboard notification
 * flag also has a reset.
 */
using System.Net;
using System.Threading.Tasks;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.Responses;

namespace ZentaNo.Managers
{
	public interface ISettingsManager
	{
		void SetIsLoggedIn (bool isLoggedIn);
		bool IsLoggedIn ();

		bool GetRememberMe ();
		void SetRememberMe (bool rememberMe);

		void SetProfile (MyProfile myProfile);
		void ClearProfile ();
		MyProfile GetProfile ();
		Task DeleteProfile();

		void SetMSISDN (string msisdn);
		string GetMSISDN ();

		void SetONNET (bool isONNET);
		bool GetONNET ();

		void SetServerBaseURL (string url);
		string GetServerBaseURL ();

		void SetUserName (string username);
		void SetPassword (string password);
		string GetUserName ();
		string GetPassword ();

		void SetHasLinkedAccounts (bool linkedAccounts);
		bool GetHasLinkedAccounts ();

		bool GetIsFirstOpen ();
		void SetIsFirstOpen (bool isFirstOpen);

		void SetTabState (CurrentTab currentTab);
		CurrentTab GetTabState ();

		string GetDebugSessionId ();
		void SetDebugSessionId (string sessionId);

		string GetFavoriteProduct ();
		void SetFavoriteProduct (string phoneNumber);

		bool GetHasSeenTutorial ();
		void SetHasSeenTutorial (bool tutorialSeen);

		bool GetShowDashboardNotification ();
		/// <summary>
		/// Reset sits beside Set, so a caller can return the flag to its starting state without
		/// knowing what that value is.
		/// </summary>
		void ResetShowDashboardNotification ();
		void SetShowDashboardNotification (bool shouldShow);

		bool GetWelcomeScreenViewed ();
		void SetWelcomeScreenViewed (bool welcomeScreenViewed);


		/// <summary>
		/// Cookies are stored and returned as a whole CookieContainer, not as single values.
		/// </summary>
		void SetCookies (CookieContainer cookieContainer);
		CookieContainer GetCookies ();


		string GetLastUsername();
		void SetLastUsername(string username);
	}
}
