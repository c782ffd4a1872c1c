// Stand-in for android.os.Bundle: a map from string keys to values (strings, numbers, booleans, nested bundles,
// lists), as activities, fragments and intents pass them.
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

        public bool IsEmpty => _values.Count == 0;

        public int Size() => _values.Count;

        public ICollection<string> KeySet() => new List<string>(_values.Keys);

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public void Remove(string key) => _values.Remove(key);

        public void Clear() => _values.Clear();

        public void PutAll(Bundle other)
        {
            foreach (var pair in other._values)
                _values[pair.Key] = pair.Value;
        }

        public Java.Lang.Object Get(string key)
        {
            if (!_values.TryGetValue(key, out var value) || value == null)
                return null;
            switch (value)
            {
                case Java.Lang.Object javaObject: return javaObject;
                case string text: return text;
                case int number: return number;
                case long number: return number;
                case bool flag: return flag;
                case double number: return number;
                default: return new Java.Lang.String(value.ToString());
            }
        }

        internal object GetRaw(string key) => Value<object>(key, null);

        internal void PutRaw(string key, object value) => _values[key] = value;

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => GetString(key, null);

        public string GetString(string key, string defaultValue) => Value(key, defaultValue);

        public void PutInt(string key, int value) => _values[key] = value;

        public int GetInt(string key) => GetInt(key, 0);

        public int GetInt(string key, int defaultValue) => Value(key, defaultValue);

        public void PutLong(string key, long value) => _values[key] = value;

        public long GetLong(string key) => GetLong(key, 0);

        public long GetLong(string key, long defaultValue) => Value(key, defaultValue);

        public void PutDouble(string key, double value) => _values[key] = value;

        public double GetDouble(string key) => GetDouble(key, 0);

        public double GetDouble(string key, double defaultValue) => Value(key, defaultValue);

        public void PutFloat(string key, float value) => _values[key] = value;

        public float GetFloat(string key) => GetFloat(key, 0);

        public float GetFloat(string key, float defaultValue) => Value(key, defaultValue);

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public bool GetBoolean(string key) => GetBoolean(key, false);

        public bool GetBoolean(string key, bool defaultValue) => Value(key, defaultValue);

        public void PutBundle(string key, Bundle value) => _values[key] = value;

        public Bundle GetBundle(string key) => Value<Bundle>(key, null);

        public void PutStringArrayList(string key, IList<string> value) => _values[key] = value == null ? null : new List<string>(value);

        public IList<string> GetStringArrayList(string key) => Value<IList<string>>(key, null);

        public void PutStringArray(string key, string[] value) => _values[key] = value;

        public string[] GetStringArray(string key) => Value<string[]>(key, null);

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
