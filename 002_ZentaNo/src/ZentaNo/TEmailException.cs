/*
 * An exception derived from FriendlyPrirodexException whose three constructors pass their
 * arguments straight through.
 */
using System;

namespace ZentaNo
{
	public class TEmailException : FriendlyPrirodexException
	{
		public TEmailException ()
		{
		}

		public TEmailException (string message) : base (message)
		{
		}

		public TEmailException (string message, Exception inner)
            : base(message, inner)
		{
		}
	}
}
