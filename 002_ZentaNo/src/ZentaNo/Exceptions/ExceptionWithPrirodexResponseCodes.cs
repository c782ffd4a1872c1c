/*
 * A FriendlyPrirodexException that also carries a numeric error code and a title. Both are set
 * after construction, because no constructor takes them.
 */
using System;

namespace ZentaNo.Exceptions
{	
	public class ExceptionWithPrirodexResponseCodes : FriendlyPrirodexException
	{
		public int ErrorCode { get; set; }
		public string Title { get; set; }
		
		public ExceptionWithPrirodexResponseCodes ()
		{
		}

		public ExceptionWithPrirodexResponseCodes (string message) : base (message)
		{
		}

		public ExceptionWithPrirodexResponseCodes (string message, Exception innerException) 
		            : base (message, innerException)
		{
		}
	}
}
