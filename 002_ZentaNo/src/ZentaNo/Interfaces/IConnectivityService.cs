using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZentaNo.Enumerations;

namespace ZentaNo.Interfaces
{
    public interface IConnectivityService : IDisposable
    {
        // IsConnected is a local check (can be connected to non-functional WiFi)
        bool IsConnected { get; }

        // IsReachable verifies if server is reachable
        Task<bool> IsReachable(string host, int msTimeout = 5000);

        // IsRemoteReachable verifies if remote TCP endpoint is reachable on port (by default 80)
        Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000);

        // Active connection types
        IEnumerable<ConnectionType> ConnectionTypes { get; }

        // Active connection bandwidths
        IEnumerable<ulong> Bandwidths { get; }

        event ConnectivityChangedEventHandler ConnectivityChanged;
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);
}
