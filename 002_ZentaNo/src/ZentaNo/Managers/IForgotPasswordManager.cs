/*
 * Password recovery and change steps, each returning a string. They request or resend an OTP by
 * username, verify it with or without a password through two VerifyOTPAsync overloads, and change
 * passwords. ChangePasswordAsync takes the new password twice.
 */
using System.Threading.Tasks;

namespace ZentaNo.Managers
{
    public interface IForgotPasswordManager
    {
        Task<string> GetOTPAsync(string username, string viewName);

        Task<string> ResendOTPAsync(string usernamed, string viewName);

        Task<string> VerifyOTPAsync(string otp, string username, string viewName);

        Task<string> VerifyOTPAsync(string otp, string username, string password, string viewName);

        Task<string> ChangeForgotOTPAsync(string otp, string username, string password, string viewName);

        Task<string> ChangePasswordAsync(string password,
            string newPassword1,
            string newPassword2,
            string viewName);
    }
}
