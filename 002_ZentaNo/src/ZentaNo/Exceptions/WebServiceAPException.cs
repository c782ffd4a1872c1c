/*
 * Exception type for web-service failures, passing its message to WebServiceException.
 */
namespace ZentaNo.Exceptions
{
	public class WebServiceAPException : WebServiceException
	{
		public WebServiceAPException(string message) : base(message)
		{
		}
	}
}
