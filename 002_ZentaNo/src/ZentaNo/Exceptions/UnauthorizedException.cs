/*
 * A FriendlyPrirodexException subtype with no state of its own. Its three constructors pass
 * straight through to the base class.
 */
using System;

namespace ZentaNo.Exceptions
{	
	public class UnauthorizedException : FriendlyPrirodexException
	{
		public UnauthorizedException ()
		{
		}

		public UnauthorizedException (string message) : base (message)
		{
		}

		public UnauthorizedException (string message, Exception innerException) 
		            : base (message, innerException)
		{
		}
	}
}
