// Stand-in for android.net.Uri and the connectivity service (ConnectivityManager, NetworkInfo). The stand-in device is
// always online, on Wi-Fi.
using System;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        public static Uri FromParts(string scheme, string ssp, string fragment)
        {
            return new StringUri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));
        }

        public abstract string Scheme { get; }

        public abstract string Host { get; }

        public abstract string Path { get; }

        public abstract string GetQueryParameter(string key);

        private sealed class StringUri : Uri
        {
            private readonly string _text;

            public StringUri(string text)
            {
                _text = text ?? string.Empty;
            }

            public override string Scheme
            {
                get
                {
                    var colon = _text.IndexOf(':');
                    return colon > 0 ? _text.Substring(0, colon) : null;
                }
            }

            public override string Host => System.Uri.TryCreate(_text, UriKind.Absolute, out var uri) ? uri.Host : null;

            public override string Path => System.Uri.TryCreate(_text, UriKind.Absolute, out var uri) ? uri.AbsolutePath : _text;

            public override string GetQueryParameter(string key)
            {
                if (!System.Uri.TryCreate(_text, UriKind.Absolute, out var uri))
                    return null;
                foreach (var part in uri.Query.TrimStart('?').Split('&'))
                {
                    var eq = part.IndexOf('=');
                    var name = eq < 0 ? part : part.Substring(0, eq);
                    if (System.Uri.UnescapeDataString(name) == key)
                        return eq < 0 ? string.Empty : System.Uri.UnescapeDataString(part.Substring(eq + 1).Replace('+', ' '));
                }
                return null;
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

        public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo()
        {
        }

        public bool IsConnected => true;

        public bool IsConnectedOrConnecting => true;

        public bool IsAvailable => true;
    }
}
