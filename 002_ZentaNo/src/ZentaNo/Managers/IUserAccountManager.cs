/*
 * Declares the user account flows: credential storage, login and profile retrieval, registration
 * by one-time code, deregistration, linking fixed-line, mobile and business accounts to a
 * username, and listing associated accounts and services. Each link method returns a
 * LinkAccountModel and takes a friendlyName and a viewName.
 */
using System.Threading.Tasks;
using ZentaNo.Models;
using ZentaNo.Responses;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace ZentaNo.Managers
{
	public interface IUserAccountManager
	{
		void SaveCredentials (string userName, string password);
		void DeleteCredentials ();
		Task<LinkAccountModel> LinkAccountFixedLineAsync (string username, string associationIdType, string associationId, string userTelNumber, string ban, string friendlyName, string viewName);
		Task<LinkAccountModel> LinkAccountMobileAsync (string username, string associationIdType, string associationId, string msisdn, string prirodexAccountNumber, string friendlyName, string viewName);
		Task<LinkAccountModel> LinkAccountMobileOTPAsync (string username, string associationIdType, string associationId, string msisdn, string friendlyName, string viewName);
		/// <summary>
		/// The verify step repeats the username, association fields, msisdn and friendlyName given
		/// to LinkAccountMobileOTPAsync and adds the otp, so the caller must keep those values
		/// between the two calls.
		/// </summary>
		Task<LinkAccountModel> LinkAccountMobileVerifyOTPAsync (string username, string associationIdType, string associationId, string otp, string msisdn, string friendlyName, string viewName);
		Task<LinkAccountModel> LinkAccountBusinessFixedLineAsync (string username, string associationIdType, string associationId, string ban, string businessTel, string businessRegNumber, string friendlyName, string viewName);
		Task<LoginResponse> LoginAsync (string username, string password, string viewName);
		Task<MyProfileResponse.MyProfile.MyProfileUser> GetMyProfileAsync (string viewName);
		Task<string> GetCredentialsAsync (string idType, string idNumber, string viewName);
		Task GetRegistrationOTPAsync (string username, string firstname, string surname, string idType, string idNumber, string password, bool sendMeNotifications, string telephone, bool tcsAccepted, string viewName);
		Task<string> ResendRegistrationOTPAsync (string username, string viewName);
		Task VerifyRegistrationOTPAsync (string otp, string username, string viewName);
		Task DeregisterAsync (string viewName);
		/// <summary>
		/// CallerMemberName makes the compiler fill callerName with the calling member's name when
		/// it is left out, e.g. a call from LoadAsync passes "LoadAsync".
		/// </summary>
		Task<List<CustomerAssociatedAccountsModel>> GetAssociatedAccountsAsync (string viewName, [CallerMemberName] string callerName = "");
		Task<List<GetCustomerAssociatedServicesResponse.AssociatedServices>> GetAssociatedServicesAsync (string viewName, [CallerMemberName] string callerName = "");
	}
}
