/*
 * Event data that carries whether the device is now connected.
 */
using System;

namespace ZentaNo.Interfaces
{
	public class ConnectivityChangedEventArgs : EventArgs
	{
		public bool IsConnected { get; set; }
	}
}
