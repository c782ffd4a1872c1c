/*
 * A plain Exception subclass that the other exception types here derive from, so one catch handles
 * them all.
 */
using System;

namespace ZentaNo
{
	/// <summary>
	/// Friendly prirodex exception.
	/// </summary>
	public class FriendlyPrirodexException : Exception
	{
		public FriendlyPrirodexException ()
		{
		}

		public FriendlyPrirodexException (string message) : base (message)
		{
		}

		public FriendlyPrirodexException (string message, Exception inner) : base (message, inner)
		{
		}
	}
}
