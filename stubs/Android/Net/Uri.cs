// Stand-in for android.net.Uri and the connectivity service (ConnectivityManager, NetworkInfo). The stand-in device is
// always online, on Wi-Fi.

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        private sealed class StringUri : Uri
        {
            private readonly string _text;

            public StringUri(string text)
            {
                _text = text ?? string.Empty;
            }

            public override string ToString() => _text;

            public override bool Equals(object obj) => obj is StringUri other && other._text == _text;

            public override int GetHashCode() => _text.GetHashCode();
        }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        internal ConnectivityManager()
        {
        }

        /// <summary>
        /// Never null here, unlike Android, where ActiveNetworkInfo is null when no network is
        /// active.
        /// </summary>
        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo()
        {
        }

        public bool IsConnected => true;
    }
}
