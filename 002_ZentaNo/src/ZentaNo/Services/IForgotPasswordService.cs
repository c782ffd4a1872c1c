/*
 * Declares password recovery by one-time code (send, resend, verify, change) and a password change
 * that takes the current password and the new one twice.
 */
using System.Threading.Tasks;
using ZentaNo.Responses;

namespace ZentaNo.Services
{
	public interface IForgotPasswordService
	{
		Task<SendForgotPasswordOTPResponse> GetOTPAsync(string username, string viewName);
		Task<ResendForgotPasswordOTPResponse>ResendOTPAsync(string username, string viewName);
		Task<VerifyForgotPasswordOTPResponse>VerifyOTPAsync(string otp, string username, string viewName);
		/// <summary>
		/// This VerifyOTPAsync overload also carries a password.
		/// </summary>
		Task<VerifyForgotPasswordOTPResponse>VerifyOTPAsync(string otp, string username, string password, string viewName);
		Task<ChangeForgotPasswordOTPResponse>ChangeForgotOTPAsync(string otp, string username, string password, string viewName);
		Task<ChangePasswordResponse>ChangePasswordAsync (string password, string newPassword1, string newPassword2, string viewName);
	}
}
