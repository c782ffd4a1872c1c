/*
 * Passes forgot-password and change-password requests through to the injected service one call at
 * a time. Each method forwards its arguments unchanged, awaits the response, hands it to the
 * inherited CheckServiceResponse, and returns only the response's FriendlyCustomerMessage,
 * discarding any payload. The manager keeps no state between calls, so the order of steps, such as
 * getting, resending and then verifying an OTP, is left to the caller.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Services;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Exceptions;

namespace ZentaNo.Managers
{
    public class ForgotPasswordManager : BaseManager, IForgotPasswordManager
    {
        /// <summary>
        /// Set once by the constructor; the getter is public, but the private setter keeps other
        /// classes from replacing the service.
        /// </summary>
        public IForgotPasswordService ForgotPasswordService { get; private set; }

        public ForgotPasswordManager(IForgotPasswordService forgotPasswordService)
        {
            ForgotPasswordService = forgotPasswordService;
        }

        /// <summary>
        /// Getting an OTP v2
        /// </summary>
        /// <param name="username">Username.</param>
        /// <param name="viewName">View name.</param>
        public async Task<string> GetOTPAsync(string username, string viewName)
        {
            // CheckServiceResponse runs before the message is read, so the message is returned
            // only after that call returns.
            var response = await ForgotPasswordService.GetOTPAsync(username, viewName);
            CheckServiceResponse<SendForgotPasswordOTPResponse>(response);
            return response.FriendlyCustomerMessage;

        }

        public async Task<string> ResendOTPAsync(string username, string viewName)
        {
            var response = await ForgotPasswordService.ResendOTPAsync(username, viewName);
            CheckServiceResponse<ResendForgotPasswordOTPResponse>(response);
            return response.FriendlyCustomerMessage;
        }

        public async Task<string> VerifyOTPAsync(string otp, string username, string viewName)
        {
            var response = await ForgotPasswordService.VerifyOTPAsync(otp, username, viewName);
            CheckServiceResponse<VerifyForgotPasswordOTPResponse>(response);
            return response.FriendlyCustomerMessage;
        }

        /// <summary>
        /// This overload adds a password, yet its response is checked as the same
        /// VerifyForgotPasswordOTPResponse type as the three-argument version.
        /// </summary>
        public async Task<string> VerifyOTPAsync(string otp, string username, string password, string viewName)
        {
            var response = await ForgotPasswordService.VerifyOTPAsync(otp, username, password, viewName);
            CheckServiceResponse<VerifyForgotPasswordOTPResponse>(response);
            return response.FriendlyCustomerMessage;
        }

        public async Task<string> ChangeForgotOTPAsync(string otp, string username, string password, string viewName)
        {
            var response = await ForgotPasswordService.ChangeForgotOTPAsync(otp, username, password, viewName);
            CheckServiceResponse<ChangeForgotPasswordOTPResponse>(response);
            return response.FriendlyCustomerMessage;
        }

        /// <summary>
        /// Both new-password values go to the service as given; no comparison of them happens here.
        /// </summary>
        public async Task<string> ChangePasswordAsync(string password, string newPassword1, string newPassword2, string viewName)
        {
            var response = await ForgotPasswordService.ChangePasswordAsync(password, newPassword1, newPassword2, viewName);
            CheckServiceResponse<ChangePasswordResponse>(response);
            return response.FriendlyCustomerMessage;
        }
    }
}
