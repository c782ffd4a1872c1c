/*
 * A WebServiceException built without a message, leaving ErrorCode at 0 and Title null.
 */
namespace ZentaNo.Exceptions
{
	public class UserDetailsNotFoundException : WebServiceException
	{
		public UserDetailsNotFoundException()
		{
		}
	}
}
