/*
 * Declares login, profile, credential recovery, registration by one-time code and deregistration,
 * plus two token calls that take raw credentials and no viewName.
 */
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface ILoginRegisterService
	{
		Task<LoginResponse> LoginAsync (string username, string password, string viewName);
		Task<MyProfileResponse> GetMyProfileAsync (string viewName);
		Task<ForgotCredentialsResponse> GetCredentialsAsync (string idType, string idNumber, string viewName);
		Task<SendRegistrationOTPResponse> GetRegistrationOTPAsync (string username, string firstname, string surname, string idType, string idNumber, string password, bool sendMeNotifications, string telephone, bool tcsAccepted, string viewName);
		Task<ResendRegistrationOTPResponse>ResendRegistrationOTPAsync (string username, string viewName);
		Task<VerifyRegistrationOTPResponse> VerifyRegistrationOTPAsync (string otp, string username, string viewName);
		Task<DeregisterResponse> DeregisterAsync (string viewName);
		Task<string> GetClientRegistrationHandleAsync(string username, string password);
		/// <summary>
		/// Takes a clientRegistrationHandle, the value GetClientRegistrationHandleAsync names, so
		/// that call comes first.
		/// </summary>
		Task<string> GetUserTokenAsync(string username, string password, string clientRegistrationHandle);
	}
}
