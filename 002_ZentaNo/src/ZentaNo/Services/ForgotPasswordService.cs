/*
 * Wraps the password-reset and password-change requests. Each method builds a fresh parameter
 * dictionary, adds the version entry, and posts it through the inherited RestService, returning
 * the deserialized response type. The reset steps hit public IAM endpoints with the flag false,
 * while ChangePasswordAsync targets the IAM_PROTECTED root with the flag true. No state is kept
 * between calls, so the order of sending, verifying and changing an OTP is left to the caller and
 * the server.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Akavache;
using System.Reactive.Linq;
using Splat;
using ZentaNo.Exceptions;
using ZentaNo.Responses;
using Newtonsoft.Json;
using MvvmCross.Platform;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;

namespace ZentaNo.Services
{
	public class ForgotPasswordService : BaseService, IForgotPasswordService
	{
		protected const string SEND_FORGOT_PWD_OTP = IAM + "sendForgotOTP";
		/// <summary>
		/// Shares its path with the registration resend in LoginRegisterService; the usecase
		/// parameter that ResendOTPAsync sends is what separates the two flows.
		/// </summary>
		protected const string RESEND_FORGOT_PWD_OTP = IAM + "resendOTP";
		protected const string VERIFY_FORGOT_PWD_OTP = IAM + "verifyForgotOTP";
		protected const string CHANGE_FORGOT_PWD_OTP = IAM + "changeForgotOTP";

		protected const string CHANGE_PWD = IAM_PROTECTED + "changePassword";

		public ForgotPasswordService(IRestService restService) : base(restService)
		{
		}

		public async Task<SendForgotPasswordOTPResponse> GetOTPAsync(string username, string viewName)
		{
			// Resolved from the MvvmCross container on each call; its short OS name becomes the
			// channel parameter.
			IDeviceInfoService deviceInfoService = Mvx.Resolve<IDeviceInfoService> ();

			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add ("username", username);
			parameters.Add ("channel", deviceInfoService.OperatingSystemShort);
			AddParamsVersion(parameters);

			// Every call in these services passes the null and 0 arguments unchanged;
			// ConfigureAwait(false) lets the continuation resume off the caller's synchronization
			// context.
			return await RestService.PostAsync<SendForgotPasswordOTPResponse>(SEND_FORGOT_PWD_OTP, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<ResendForgotPasswordOTPResponse> ResendOTPAsync(string username, string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add ("usecase", "forgot");
			parameters.Add("username", username);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<ResendForgotPasswordOTPResponse>(RESEND_FORGOT_PWD_OTP, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<VerifyForgotPasswordOTPResponse> VerifyOTPAsync(string otp, string username, string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("otp", otp);
			parameters.Add("username", username);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<VerifyForgotPasswordOTPResponse>(VERIFY_FORGOT_PWD_OTP, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Overload of the method above that posts to the same endpoint with an extra password
		/// entry; the caller decides which one applies.
		/// </summary>
		public async Task<VerifyForgotPasswordOTPResponse> VerifyOTPAsync(string otp, string username, string password, string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("otp", otp);
			parameters.Add("username", username);
			parameters.Add("password", password);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<VerifyForgotPasswordOTPResponse>(VERIFY_FORGOT_PWD_OTP, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<ChangeForgotPasswordOTPResponse> ChangeForgotOTPAsync(string otp, string username, string password, string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("otp", otp);
			parameters.Add("username", username);
			parameters.Add("password", password);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<ChangeForgotPasswordOTPResponse>(CHANGE_FORGOT_PWD_OTP, false, parameters, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<ChangePasswordResponse> ChangePasswordAsync(string password, string newPassword1, string newPassword2, string viewName)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("password", password);
			// Both new-password entries are sent exactly as given and are not compared here, so
			// any match check happens before this call or on the server.
			parameters.Add("newPassword", newPassword1);
			parameters.Add("newPassword2", newPassword2);
			AddParamsVersion(parameters);

			return await RestService.PostAsync<ChangePasswordResponse>(CHANGE_PWD, true, parameters, null, 0, viewName).ConfigureAwait(false);
		}
	}
}
