/*
 * A FriendlyPrirodexException subtype with no state of its own. Its three constructors pass
 * straight through to the base class.
 */
using System;

namespace ZentaNo.Exceptions
{	
	public class NotConnectedException : FriendlyPrirodexException
	{
		public NotConnectedException ()
		{
		}

		public NotConnectedException (string message) : base (message)
		{
		}

		public NotConnectedException (string message, Exception innerException) 
		            : base (message, innerException)
		{
		}
	}
}
