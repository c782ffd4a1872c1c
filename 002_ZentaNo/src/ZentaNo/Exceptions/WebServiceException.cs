/*
 * A FriendlyPrirodexException carrying a service result code and title, which the exception
 * builders fill through object initializers when a response reports a nonzero code.
 */
using System;

namespace ZentaNo.Exceptions
{
	public class WebServiceException : FriendlyPrirodexException
	{
		public int ErrorCode { get; set; }
		public string Title { get; set; }

		public WebServiceException ()
		{
		}

		public WebServiceException (string message) : base(message)
		{
		}

		public WebServiceException (string message, Exception innerException) : base(message, innerException)
		{
		}
	}	
}
