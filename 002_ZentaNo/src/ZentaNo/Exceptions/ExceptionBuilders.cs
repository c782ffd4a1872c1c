/*
 * Turns a service response into an exception. BuildException returns quietly when ResultCode is 0
 * and otherwise throws a WebServiceException that carries the code, the result message as Title
 * and the friendly text as the message.
 */
namespace ZentaNo.Exceptions
{
	using System;
	using Responses;

	public abstract class ExceptionBuilder
	{
		protected Exception _exception;

		public Exception Exception => _exception;

		public abstract void BuildException<T>(T response) where T : BaseResponse;
	}

	public class BaseResponseExceptionBuilder : ExceptionBuilder
	{
		/// <summary>
		/// Here BaseResponse is the method's own type parameter, whose constraint comes from the
		/// abstract declaration. A null response is treated like success.
		/// </summary>
		public override void BuildException<BaseResponse>(BaseResponse response)
		{
			if (response == null)
				return;

			if (response.ResultCode == 0)
				return;

			throw new WebServiceException(response.FriendlyCustomerMessage)
			{
				ErrorCode = response.ResultCode,
				Title = response.ResultMessage
			};
		}
	}

	public class UserProfileExceptionBuilder : ExceptionBuilder
	{
		public override void BuildException<MyProfileResponse>(MyProfileResponse response)
		{
			if (response.ResultCode == 0)
				return;

			// Result message code api-gp-001 becomes UserDetailsNotFoundException, which is thrown
			// with no message, code or title set.
			if (response.ResultMessageCode.Equals("api-gp-001"))
				throw new UserDetailsNotFoundException();

			throw new WebServiceException(response.FriendlyCustomerMessage)
			{
				ErrorCode = response.ResultCode,
				Title = response.ResultMessage
			};
		}
	}
}
