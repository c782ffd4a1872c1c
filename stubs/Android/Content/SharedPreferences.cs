// Stand-in for android.content.ISharedPreferences: named key/value stores of the app. Edits take effect on Commit.
// Kept in memory for the life of the process; when ANDROID_DATA_DIR names the phone's storage, also in a file
// there (shared_prefs/NAME.json), so that they outlive the process as on a phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Android.Content
{
    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor Edit();

        string GetString(string key, string defValue);

        bool GetBoolean(string key, bool defValue);
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        bool Commit();
    }

    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly string _file;

        public SharedPreferences(string name)
        {
            var dataDir = Environment.GetEnvironmentVariable("ANDROID_DATA_DIR");
            if (string.IsNullOrEmpty(dataDir))
                return;
            _file = Path.Combine(dataDir, "shared_prefs", name + ".json");
            if (!File.Exists(_file))
                return;
            foreach (var entry in JsonSerializer.Deserialize<List<string[]>>(File.ReadAllText(_file)))
                _values[entry[0]] = Parse(entry[1], entry[2]);
        }

        private static object Parse(string type, string text)
        {
            switch (type)
            {
                case "bool": return bool.Parse(text);
                case "int": return int.Parse(text, CultureInfo.InvariantCulture);
                case "long": return long.Parse(text, CultureInfo.InvariantCulture);
                case "float": return float.Parse(text, CultureInfo.InvariantCulture);
                default: return text;
            }
        }

        private void Save()
        {
            if (_file == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            var entries = _values.Select(pair => new[] { pair.Key,
                pair.Value is bool ? "bool" : pair.Value is int ? "int" : pair.Value is long ? "long" : pair.Value is float ? "float" : "string",
                Convert.ToString(pair.Value, CultureInfo.InvariantCulture) }).ToList();
            File.WriteAllText(_file, JsonSerializer.Serialize(entries));
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public string GetString(string key, string defValue) => Get(key, defValue);

        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        private T Get<T>(string key, T defValue)
        {
            lock (_values)
                return key != null && _values.TryGetValue(key, out var value) && value is T typed ? typed : defValue;
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public bool Commit()
            {
                lock (_owner._values)
                {
                    foreach (var pair in _changes)
                    {
                        if (pair.Value == null)
                            _owner._values.Remove(pair.Key);
                        else
                            _owner._values[pair.Key] = pair.Value;
                    }
                    _owner.Save();
                }
                // This stub gives true whenever Commit returns, while Android's commit gives false
                // when the write to storage fails.
                return true;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value;
                return this;
            }
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context)
        {
            return context.GetSharedPreferences(context.PackageName + "_preferences", Android.Content.FileCreationMode.Private);
        }
    }
}
