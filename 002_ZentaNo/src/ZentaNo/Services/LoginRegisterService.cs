/*
 * Covers sign-in, registration and profile requests. Two paths reach the identity server.
 * GetClientRegistrationHandleAsync and GetUserTokenAsync post hand-built JSON to OAM_VIRTUAL_HOST
 * through RestService.GetTokenAsync. LoginOldAsync instead drives a LoginClient through the
 * BASE_LOGIN form and turns what comes back in the returned URL into exceptions. The remaining
 * methods follow the dictionary-plus-version pattern of the other services, posting to IAM or
 * IAM_PROTECTED endpoints. LoggerService and DeviceInfoService are filled by MvvmCross property
 * injection after construction, not by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Akavache;
using System.Reactive.Linq;
using Splat;
using ZentaNo.Responses;
using System.Net;
using Newtonsoft.Json;

using ZentaNo.Exceptions;
using AlviRel.Agent;
using System.Runtime.CompilerServices;
using MvvmCross.Platform;
using ZentaNo.Helpers;
using ZentaNo.Net;
using System.Net.Http;
using ZentaNo.Managers;
using ZentaNo.Interfaces;
using MvvmCross.Platform.IoC;
using System.Text;

namespace ZentaNo.Services
{
	public class LoginRegisterService : BaseService, ILoginRegisterService
	{
		protected const string GET_PROFILE = IAM_PROTECTED + "viewProfileDetails";
		protected const string GET_FORGOT_CREDS = IAM + "forgotCredentials";

		protected const string SEND_REGISTRATION_OTP = IAM + "sendRegistrationOTP";
		protected const string RESEND_REGISTRATION_OTP = IAM + "resendOTP";
		protected const string VERIFY_REGISTRATION_OTP = IAM + "verifyRegistrationOTP";

		protected const string DEREGISTER = IAM_PROTECTED + "deregister";

		/// <summary>
		/// Set by the container after construction; LoginOldAsync calls it, so it must be injected
		/// before that method runs.
		/// </summary>
		[MvxInject]
		public ILoggerService LoggerService {
			get;
			set;
		}

		[MvxInject]
		public IDeviceInfoService DeviceInfoService {
			get;
			set;
		}

		/// <summary>
		/// These are instance fields rather than constants because OAM_VIRTUAL_HOST is mutable.
		/// They capture its value when this service is constructed, so a later change to the host
		/// reaches only services created afterwards.
		/// </summary>
		protected string GET_CLIENT_REGISTRATION_HANDLE = OAM_VIRTUAL_HOST + "/oic_rest/rest/mobileoamauthentication/register";
		protected string GET_USER_TOKEN = OAM_VIRTUAL_HOST + "/oic_rest/rest/mobileoamauthentication/authenticate";

		public LoginRegisterService(IRestService restService) : base(restService)
		{
		}

		public async Task<LoginResponse> LoginAsync(string username, string password, string viewName)
		{
			return new LoginResponse ();
		}


		public async Task<string> GetClientRegistrationHandleAsync(string username, string password)
		{
			try {
				IDeviceInfoService deviceInfoService = Mvx.Resolve<IDeviceInfoService> ();

				Dictionary<string, string> dictHeaders = new Dictionary<string, string> ();
				dictHeaders.Add ("X-IDAAS-SERVICEDOMAIN", "MobileServiceDomain");

				// Only username and password go through JsonConvert.ToString, which wraps them in
				// quotes and escapes characters such as a quote or backslash. The OS name and
				// version are placed between literal quotes as they are. This body differs from
				// the one in GetUserTokenAsync only in the token type it requests.
				var content = "{\"X-Idaas-Rest-Subject-Type\":\"USERCREDENTIAL\",\"X-Idaas-Rest-Subject-Username\":" + JsonConvert.ToString (username) + ",\"X-Idaas-Rest-Subject-Password\":" + JsonConvert.ToString (password) + ",\"X-Idaas-Rest-New-Token-Type-To-Create\":\"CLIENTREGHANDLE\",\"deviceProfile\":{\"oracle:idm:claims:client:sdkversion\":\"11.1.2.0.0\",\"oracle:idm:claims:client:ostype\":\"" + deviceInfoService.OperatingSystem + "\",\"oracle:idm:claims:client:osversion\":\"" + deviceInfoService.OperatingSystemVersion + "\",\"hardwareIds\":{}},\"clientId\":\"Prirodex\"}";

				GetClientRegistrationHandleResponse response = await this.RestService.GetTokenAsync<GetClientRegistrationHandleResponse> (GET_CLIENT_REGISTRATION_HANDLE, content, dictHeaders).ConfigureAwait (false);

				// Prefixes the handle with the client id from the body and a colon, then
				// Base64-encodes the UTF-8 bytes. For a handle abc, the result is the encoding of
				// the client id followed by :abc.
				return Convert.ToBase64String (Encoding.UTF8.GetBytes ("Prirodex:" + response.ClientRegistrationHandle));
			} catch (UnauthorizedException e) {
				throw e;
			} catch (AccountLockedException e) {
				throw e;
			}catch(Exception e){
				return "";
			}
		}

		public async Task<string> GetUserTokenAsync(string username, string password, string clientRegistrationHandle)
		{
			try {
				IDeviceInfoService deviceInfoService = Mvx.Resolve<IDeviceInfoService> ();

				Dictionary<string, string> dictHeaders = new Dictionary<string, string> ();
				dictHeaders.Add ("X-IDAAS-SERVICEDOMAIN", "MobileServiceDomain");
				// Carries the handle string, as received, inside the cred quotes of the
				// authorization header.
				dictHeaders.Add ("X-Idaas-Rest-Authorization", "UIDPASSWORD cred=\"" + clientRegistrationHandle + "\"");

				var content = "{\"X-Idaas-Rest-Subject-Type\":\"USERCREDENTIAL\",\"X-Idaas-Rest-Subject-Username\":" + JsonConvert.ToString (username) + ",\"X-Idaas-Rest-Subject-Password\":" + JsonConvert.ToString (password) + ",\"X-Idaas-Rest-New-Token-Type-To-Create\":\"USERTOKEN\",\"deviceProfile\":{\"oracle:idm:claims:client:sdkversion\":\"11.1.2.0.0\",\"oracle:idm:claims:client:ostype\":\"" + deviceInfoService.OperatingSystem + "\",\"oracle:idm:claims:client:osversion\":\"" + deviceInfoService.OperatingSystemVersion + "\",\"hardwareIds\":{}},\"clientId\":\"Prirodex\"}";

				GetUserTokenResponse response = await this.RestService.GetTokenAsync<GetUserTokenResponse>(GET_USER_TOKEN, content, dictHeaders).ConfigureAwait (false);

				return response.UserToken;
			} catch (UnauthorizedException e) {
				throw e;
			} catch(Exception e){
				return "";
			}
		}

		public async Task<LoginResponse> LoginOldAsync(string username, string password, string viewName)
		{
			// Local time taken before the login round trip and used to log its duration; a request
			// taking 1234.5 ms, for example, is logged as 1234.5ms.
			DateTime TimeStamp = DateTime.Now;
			var handler = new HttpClientHandler() { CookieContainer = new CookieContainer() };
			var client = new HttpClient(handler);
			client.Timeout = TimeSpan.FromSeconds (60);

			// LoginClient is built around the handler and its cookie container, and receives the
			// login, success and protected onnet URLs.
			LoginResponse loginResponse = await LoginClient.CreateWithMessageHandler(handler).GetLoginResponse(username, password, BASE_LOGIN, BASE_LOGIN_SUCCESS, ONNET_PROTECTED_HTTPS, "unknown");
			LoggerService.LogApiRequest (viewName, "Username:" + username, BASE_LOGIN, loginResponse.ReturnURL, (DateTime.Now - TimeStamp).TotalMilliseconds.ToString() + "ms");
			HttpValueCollection query = null;
			query = HttpUtility.ParseQueryString(loginResponse.ReturnURL);

			// Success requires LoginSuccess to be true and the parsed ReturnURL to have no
			// entries; any entry at all, even one without p_error_code, makes the method throw.
			if (query.Count > 0 || !loginResponse.LoginSuccess) {
				var pErrorCode = query?["p_error_code"];
				// Three known codes map to specific messages, and acct_lock_err raises
				// AccountLockedException instead of AccountException. An unknown or absent code
				// falls through to the generic authentication-failure message.
				if (!string.IsNullOrEmpty (pErrorCode)) {
					if (pErrorCode == "null_uname_pwd_err") {
						throw new AccountException("You must enter a valid username");
					} else if(pErrorCode == "null_password_err") {
						throw new AccountException ("You must enter your username and password");
					} else if(pErrorCode == "acct_lock_err") {
						throw new AccountLockedException ("Due to 3 unsuccessful login attempts, we have locked your Prirodex account.");
					}
					throw new AccountException("Authentication failed. Please try again.");
				} else {
					throw new AccountException ("Authentication failed. Please try again.");
				}
			}
			return loginResponse;
		}

		public async Task<MyProfileResponse> GetMyProfileAsync(string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			AddParamsVersion (parameters);

			// Sends no field but version; the true flag matches the other IAM_PROTECTED calls in
			// these services.
			return await RestService.PostAsync<MyProfileResponse>(GET_PROFILE, true, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<ForgotCredentialsResponse> GetCredentialsAsync(string idType, string idNumber, string viewName)
		{
			IDeviceInfoService deviceInfoService = Mvx.Resolve<IDeviceInfoService> ();

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add ("idType", idType);
			parameters.Add ("idNumber", idNumber);
			// As in the password-reset OTP request, the channel is the device's short OS name,
			// resolved on each call.
			parameters.Add ("channel", deviceInfoService.OperatingSystemShort);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<ForgotCredentialsResponse>(GET_FORGOT_CREDS, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<SendRegistrationOTPResponse> GetRegistrationOTPAsync(string username, string firstname, string surname, string idType, string idNumber, string password, bool sendMeNotifications, string telephone, bool tcsAccepted, string viewName)
		{
			IDeviceInfoService deviceInfoService = Mvx.Resolve<IDeviceInfoService> ();

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add ("username", username);
			parameters.Add ("firstname", firstname);
			parameters.Add ("surname", surname);
			// The keys here are lower-case idtype and idnumber, unlike the idType and idNumber
			// keys that GetCredentialsAsync sends.
			parameters.Add ("idtype", idType);
			parameters.Add ("idnumber", idNumber);
			parameters.Add ("password", password);
			parameters.Add ("notifications", sendMeNotifications);
			parameters.Add ("notificationContactNumber", telephone);
			parameters.Add ("tc", tcsAccepted);
			parameters.Add ("channel", deviceInfoService.OperatingSystemShort);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<SendRegistrationOTPResponse>(SEND_REGISTRATION_OTP, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<ResendRegistrationOTPResponse> ResendRegistrationOTPAsync(string username, string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			// Uses the same resend endpoint as the password-reset flow; the usecase value register
			// selects this flow.
			parameters.Add ("usecase", "register");
			parameters.Add("username", username);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<ResendRegistrationOTPResponse>(RESEND_REGISTRATION_OTP, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<VerifyRegistrationOTPResponse> VerifyRegistrationOTPAsync(string otp, string username, string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("otp", otp);
			parameters.Add("username", username);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<VerifyRegistrationOTPResponse>(VERIFY_REGISTRATION_OTP, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<DeregisterResponse> DeregisterAsync(string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			// Requests deregistration with the application value All and sends it with the
			// protected flag.
			parameters.Add("application", "All");
			AddParamsVersion(parameters);

			return await RestService.PostAsync<DeregisterResponse>(DEREGISTER, true, parameters, null, 0, viewName).ConfigureAwait(false);
		}
	}
}
