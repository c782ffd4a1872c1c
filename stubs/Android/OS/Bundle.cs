// Stand-in for android.os.Bundle: a map from string keys to (string and int) values, as activities, fragments and intents
// pass them.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            if (other != null)
                PutAll(other);
        }

        public void PutAll(Bundle other)
        {
            foreach (var pair in other._values)
                _values[pair.Key] = pair.Value;
        }

        internal void PutRaw(string key, object value) => _values[key] = value;

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => GetString(key, null);

        public string GetString(string key, string defaultValue) => Value(key, defaultValue);

        public void PutInt(string key, int value) => _values[key] = value;

        public int GetInt(string key, int defaultValue) => Value(key, defaultValue);

        // The value under the key if it is a T, else the default.
        private T Value<T>(string key, T defaultValue) => _values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;

        public override string ToString() => "Bundle[" + string.Join(", ", _values.Keys) + "]";
    }

    // A window token: views attached to a window share the window's token.
    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    internal sealed class Binder : Java.Lang.Object, IBinder
    {
    }
}
