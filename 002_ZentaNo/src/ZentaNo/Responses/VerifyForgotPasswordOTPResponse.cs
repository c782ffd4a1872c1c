/*
 * Adds nothing to BaseResponse, so only the shared result fields are read.
 */
namespace ZentaNo.Responses
{
	public class VerifyForgotPasswordOTPResponse:BaseResponse
	{
		public VerifyForgotPasswordOTPResponse ()
		{
		}
	}
}
