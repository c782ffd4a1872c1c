/*
 * An internal FriendlyPrirodexException subtype, usable only inside this assembly. It adds no
 * state, and its constructors pass through to the base class.
 */
using System;

namespace ZentaNo.Exceptions
{	
	internal class YouTubeListingException : FriendlyPrirodexException
	{
		public YouTubeListingException ()
		{
		}

		public YouTubeListingException (string message) : base (message)
		{
		}

		public YouTubeListingException (string message, Exception innerException) 
		            : base (message, innerException)
		{
		}
	}
}
