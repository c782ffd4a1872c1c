using System;

namespace ZentaNo.Interfaces
{
	public class ConnectivityChangedEventArgs : EventArgs
	{
	}
}
