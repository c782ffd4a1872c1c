/*
 * Adds nothing to BaseResponse; only the shared result fields apply.
 */
namespace ZentaNo.Responses
{
	public class ResendRegistrationOTPResponse:BaseResponse
	{
		public ResendRegistrationOTPResponse ()
		{
		}
	}
}
