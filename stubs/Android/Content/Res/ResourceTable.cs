// Stand-in for the resource table that aapt builds into an APK: maps resource ids to (type, name) by reflecting over
// the app's generated Resource class (nested classes Id, Layout, String, Color, Dimension, ...) and over the
// framework's Android.Resource, and gives fresh ids to "@+id/name" names that the Resource class lacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Content.Res
{
    internal static class ResourceTable
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<int, (string Package, string Kind, string Name)> _byId = new Dictionary<int, (string, string, string)>();
        private static readonly Dictionary<string, int> _byKey = new Dictionary<string, int>(StringComparer.Ordinal);
        private static Assembly _appAssembly;
        private static Type _resourceType;
        private static bool _loaded;
        private static int _nextGeneratedId = 0x7f7f0000;

        // The app's assembly (its Resource class is read from it); found among the loaded assemblies when not set.
        public static Assembly AppAssembly
        {
            get
            {
                lock (_lock)
                {
                    Load();
                    return _appAssembly;
                }
            }
            set
            {
                lock (_lock)
                {
                    if (_appAssembly == value && _loaded)
                        return;
                    _appAssembly = value;
                    _resourceType = null;
                    _loaded = false;
                }
            }
        }

        // The assembly whose Resource class called in; taken only when no app assembly is known yet.
        public static void SuggestAppAssembly(Assembly assembly)
        {
            lock (_lock)
            {
                if (_appAssembly == null && assembly != typeof(ResourceTable).Assembly)
                {
                    _appAssembly = assembly;
                    _loaded = false;
                }
            }
        }

        public static Type ResourceType
        {
            get
            {
                lock (_lock)
                {
                    Load();
                    return _resourceType;
                }
            }
        }

        public static bool TryGetName(int id, out string package, out string kind, out string name)
        {
            lock (_lock)
            {
                Load();
                if (_byId.TryGetValue(id, out var entry))
                {
                    (package, kind, name) = entry;
                    return true;
                }
            }
            package = kind = name = null;
            return false;
        }

        public static string NameOf(int id) => TryGetName(id, out _, out _, out var name) ? name : null;

        public static int GetId(string package, string kind, string name)
        {
            lock (_lock)
            {
                Load();
                return _byKey.TryGetValue(Key(package, kind, name), out var id) ? id : 0;
            }
        }

        // The id of "@+id/name": the Resource class's if it has one, else a new one kept for that name.
        public static int GetOrCreateId(string package, string name)
        {
            lock (_lock)
            {
                Load();
                var key = Key(package, "id", name);
                if (_byKey.TryGetValue(key, out var id))
                    return id;
                // Ids made here count up from 0x7f7f0000 and exist only in this process; aapt
                // gives every @+id name its id at build time, as a field of the Resource class.
                id = _nextGeneratedId++;
                _byKey[key] = id;
                _byId[id] = (package ?? "app", "id", name);
                return id;
            }
        }

        // Parses "@[+][package:]kind/name"; false for anything else (a literal, "?attr/...").
        public static bool TryParseReference(string text, out string package, out string kind, out string name)
        {
            package = kind = name = null;
            if (string.IsNullOrEmpty(text) || text[0] != '@' || text == "@null")
                return false;
            var body = text.Substring(text.StartsWith("@+") ? 2 : 1);
            var colon = body.IndexOf(':');
            var slash = body.IndexOf('/');
            if (slash < 0)
                return false;
            if (colon >= 0 && colon < slash)
            {
                package = body.Substring(0, colon);
                body = body.Substring(colon + 1);
                slash = body.IndexOf('/');
            }
            kind = body.Substring(0, slash);
            name = body.Substring(slash + 1);
            return true;
        }

        // The id a reference names (an "@+id/" one is created if need be); 0 when it names nothing known.
        public static int ResolveReference(string text)
        {
            if (!TryParseReference(text, out var package, out var kind, out var name))
                return 0;
            if (kind == "id")
                return GetOrCreateId(package, name);
            return GetId(package, kind, name);
        }

        internal static string Key(string package, string kind, string name)
        {
            if (package == "android")
                return "android:" + kind + "/" + name.Replace("_", "").ToLowerInvariant();
            return kind + "/" + name.Replace('.', '_');
        }

        private static void Load()
        {
            if (_loaded)
                return;
            _loaded = true;
            _byId.Clear();
            foreach (var pair in _byKey.Where(p => p.Value >= 0x7f7f0000).ToList())
                _byId[pair.Value] = pair.Key.StartsWith("android:") ? ("android", "id", pair.Key.Substring(11)) : ("app", "id", pair.Key.Substring(3));
            AddClass(typeof(global::Android.Resource), "android");
            if (_appAssembly == null)
                _appAssembly = FindAppAssembly();
            if (_appAssembly != null)
            {
                _resourceType = FindResourceType(_appAssembly);
                if (_resourceType != null)
                    AddClass(_resourceType, "app");
            }
        }

        private static void AddClass(Type resourceType, string package)
        {
            foreach (var nested in resourceType.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
            {
                var kind = KindOf(nested.Name);
                if (kind == null)
                    continue;
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int))
                        continue;
                    var id = (int)field.GetValue(null);
                    var key = Key(package, kind, field.Name);
                    if (!_byKey.ContainsKey(key))
                        _byKey[key] = id;
                    if (!_byId.ContainsKey(id))
                        _byId[id] = (package, kind, field.Name);
                }
            }
        }

        private static string KindOf(string className)
        {
            switch (className)
            {
                case "Styleable": return null;
                case "Dimension": return "dimen";
                case "Boolean": return "bool";
                case "Attribute": return "attr";
                case "Animation": return "anim";
                default: return className.ToLowerInvariant();
            }
        }

        private static Assembly FindAppAssembly()
        {
            var candidates = new List<Assembly>();
            var entry = Assembly.GetEntryAssembly();
            if (entry != null)
                candidates.Add(entry);
            candidates.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            foreach (var assembly in candidates)
            {
                if (assembly == typeof(ResourceTable).Assembly || assembly.IsDynamic)
                    continue;
                if (FindResourceType(assembly) != null)
                    return assembly;
            }
            return null;
        }

        private static Type FindResourceType(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            var name = assembly.GetName().Name + ".Resource";
            return types.FirstOrDefault(t => t.FullName == name)
                ?? types.FirstOrDefault(t => t.Name == "Resource" && t.IsClass && !t.IsNested
                    && t.GetNestedTypes().Any(n => n.Name == "Layout" || n.Name == "Id"));
        }

        // The names of the attributes of a styleable array, by index: from the Resource.Styleable index constants
        // ("Array_attr" = index), else from the attribute ids through Resource.Attribute.
        public static string[] StyleableNames(int[] attrs)
        {
            var names = new string[attrs.Length];
            var styleable = ResourceType?.GetNestedType("Styleable");
            if (styleable != null)
            {
                var arrayField = styleable.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => f.FieldType == typeof(int[]) && ReferenceEquals(f.GetValue(null), attrs));
                arrayField = arrayField ?? styleable.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => f.FieldType == typeof(int[]) && f.GetValue(null) is int[] values && values.SequenceEqual(attrs));
                if (arrayField != null)
                {
                    // The app's index constants name the attributes; an index past the array (constants added to the
                    // Resource class for attributes the array lacks) still names one.
                    var prefix = arrayField.Name + "_";
                    var indexes = styleable.GetFields(BindingFlags.Public | BindingFlags.Static)
                        .Where(f => f.FieldType == typeof(int) && f.Name.StartsWith(prefix, StringComparison.Ordinal))
                        .Select(f => (Index: (int)f.GetValue(null), Name: f.Name.Substring(prefix.Length)))
                        .Where(f => f.Index >= 0)
                        .ToList();
                    if (indexes.Count > 0 && indexes.Max(f => f.Index) >= names.Length)
                        Array.Resize(ref names, indexes.Max(f => f.Index) + 1);
                    foreach (var field in indexes)
                        names[field.Index] = field.Name;
                }
            }
            for (var i = 0; i < attrs.Length; i++)
            {
                if (names[i] == null && TryGetName(attrs[i], out var package, out var kind, out var name) && kind == "attr")
                    names[i] = package == "android" ? "android_" + name : name;
            }
            return names;
        }
    }
}
