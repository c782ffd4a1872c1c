/*
 * A FriendlyPrirodexException subtype with no added members. Each of its constructors forwards to
 * the matching base constructor.
 */
using System;

namespace ZentaNo.Exceptions
{	
	public class NotLoggedInException : FriendlyPrirodexException
	{
		public NotLoggedInException ()
		{
		}

		public NotLoggedInException (string message) : base (message)
		{
		}

		public NotLoggedInException (string message, Exception innerException) 
		 : base (message, innerException)
		{
		}
	}
}
