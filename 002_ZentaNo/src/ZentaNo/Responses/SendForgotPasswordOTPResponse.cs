/*
 * Adds nothing to BaseResponse, so only the shared result fields are read.
 */
namespace ZentaNo.Responses
{
	public class SendForgotPasswordOTPResponse:BaseResponse
	{
		public SendForgotPasswordOTPResponse ()
		{
		}
	}
}
