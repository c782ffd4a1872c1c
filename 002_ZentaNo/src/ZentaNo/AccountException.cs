/*
 * A FriendlyPrirodexException subtype whose three constructors only pass the message and inner
 * exception to the base.
 */
using System;

namespace ZentaNo
{
	public class AccountException : FriendlyPrirodexException
	{
		public AccountException ()
		{
		}

		public AccountException (string message) : base (message)
		{
		}

		public AccountException (string message, Exception inner) : base (message, inner)
		{
		}
	}
}
