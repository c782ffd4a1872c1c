using System;

namespace ZentaNo
{
	/// <summary>
	/// ONNET exception is thrown when the onnet session expires in the backend service
	/// 
	/// </summary>
	public class ONNETSessionLostException : FriendlyPrirodexException
	{
		public ONNETSessionLostException ()
		{
		}

		public ONNETSessionLostException (string message)
			: base (message)
		{
		}

		public ONNETSessionLostException (string message, Exception inner)
			: base (message, inner)
		{
		}
	}
}
