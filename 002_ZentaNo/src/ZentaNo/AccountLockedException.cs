/*
 * Another FriendlyPrirodexException subtype that adds no state, with constructors that forward the
 * message and inner exception unchanged, so catch blocks can tell it apart by type.
 */
using System;

namespace ZentaNo
{
	/// <summary>
	/// Account locked exception.
	/// </summary>
	public class AccountLockedException : FriendlyPrirodexException
	{
		public AccountLockedException()
		{
		}

		public AccountLockedException(string message)
			: base(message)
		{
		}

		public AccountLockedException(string message, Exception inner)
            : base(message, inner)
		{
		}
	}
}
