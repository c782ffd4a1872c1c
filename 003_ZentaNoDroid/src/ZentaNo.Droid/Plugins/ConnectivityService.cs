/*
 * Answers network questions from Android's active network on each call. The reachability checks do
 * not contact the host. They only combine IsConnected with a non-empty host name and ignore the
 * port and timeout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using ZentaNo.Enumerations;
using ZentaNo.Interfaces;

namespace ZentaNo.Droid.Plugins
{
    /// <summary>
    /// The network state as Android's connectivity manager reports it. The phone keeps its one connection while the
    /// app runs, so ConnectivityChanged is never raised.
    /// </summary>
    public class ConnectivityService : IConnectivityService
    {
        /// <summary>
        /// The manager is looked up again on each access. If none comes back, IsConnected is false.
        /// </summary>
        private static ConnectivityManager ConnectivityManager
            => Application.Context.GetSystemService(Context.ConnectivityService) as ConnectivityManager;

        public bool IsConnected => ConnectivityManager?.ActiveNetworkInfo?.IsConnected ?? false;

        public Task<bool> IsReachable(string host, int msTimeout = 5000)
        {
            return Task.FromResult(IsConnected && !string.IsNullOrEmpty(host));
        }

        public Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
        {
            return Task.FromResult(IsConnected && !string.IsNullOrEmpty(host));
        }

        public IEnumerable<ConnectionType> ConnectionTypes
            => IsConnected ? new[] { ConnectionType.Other } : Enumerable.Empty<ConnectionType>();

        public IEnumerable<ulong> Bandwidths => Enumerable.Empty<ulong>();

        public event ConnectivityChangedEventHandler ConnectivityChanged
        {
            // Handlers are dropped, so subscribers never hear anything.
            add { }
            remove { }
        }

        /// <summary>
        /// Nothing is held that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
