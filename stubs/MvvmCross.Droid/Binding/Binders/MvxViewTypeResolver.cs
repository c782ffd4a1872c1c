// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid.Binders): the view class of a layout element name, among the
// view classes of the setup's Android view assemblies: "Abbr.Name" through the namespace abbreviations
// ("Mvx.MvxRecyclerView", "custom.PrirodexTextView"), a plain "Name" in the view namespaces in their order
// ("PrirodexTextView" in ZentaNo.Droid.Controls). Names it does not know (full class names) are left to the inflater.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Views;

namespace MvvmCross.Binding.Droid.Binders
{
    public class MvxViewTypeResolver : IMvxViewTypeResolver
    {
        public static readonly string[] DefaultViewNamespaces =
        {
            "Android.Views", "Android.Widget", "Android.Webkit", "MvvmCross.Binding.Droid.Views"
        };

        private readonly List<Assembly> _assemblies;
        private readonly List<string> _viewNamespaces;
        private readonly Dictionary<string, string> _abbreviations;
        private readonly Dictionary<string, Type> _resolved = new Dictionary<string, Type>();
        private readonly object _lock = new object();
        private Dictionary<string, Type> _viewTypes;

        public MvxViewTypeResolver(IEnumerable<Assembly> assemblies, IEnumerable<string> viewNamespaces,
            IDictionary<string, string> abbreviations)
        {
            _assemblies = assemblies.Where(a => a != null).Distinct().ToList();
            _viewNamespaces = viewNamespaces.ToList();
            _abbreviations = new Dictionary<string, string>(abbreviations, StringComparer.Ordinal);
        }

        public static Dictionary<string, string> DefaultAbbreviations()
        {
            return new Dictionary<string, string> { ["Mvx"] = "MvvmCross.Binding.Droid.Views" };
        }

        // The resolver for views inflated before (or without) a setup: the Android and MvvmCross views.
        public static MvxViewTypeResolver CreateDefault()
        {
            return new MvxViewTypeResolver(new[] { typeof(View).Assembly, typeof(MvxViewTypeResolver).Assembly },
                DefaultViewNamespaces, DefaultAbbreviations());
        }

        public Type Resolve(string tagName)
        {
            if (string.IsNullOrEmpty(tagName))
            {
                return null;
            }

            lock (_lock)
            {
                Type type;
                if (!_resolved.TryGetValue(tagName, out type))
                {
                    type = Find(tagName);
                    _resolved[tagName] = type;
                }

                return type;
            }
        }

        private Type Find(string tagName)
        {
            var dot = tagName.IndexOf('.');
            if (dot < 0)
            {
                foreach (var ns in _viewNamespaces)
                {
                    var type = ByFullName(ns + "." + tagName);
                    if (type != null)
                    {
                        return type;
                    }
                }

                return null;
            }

            string expanded;
            return _abbreviations.TryGetValue(tagName.Substring(0, dot), out expanded)
                ? ByFullName(expanded + tagName.Substring(dot))
                : null;
        }

        private Type ByFullName(string fullName)
        {
            if (_viewTypes == null)
            {
                _viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                foreach (var type in _assemblies.SelectMany(TypesOf))
                {
                    if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && typeof(View).IsAssignableFrom(type))
                    {
                        var name = type.FullName.Replace('+', '.');
                        if (!_viewTypes.ContainsKey(name))
                        {
                            _viewTypes[name] = type;
                        }
                    }
                }
            }

            Type found;
            return _viewTypes.TryGetValue(fullName, out found) ? found : null;
        }

        private static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null);
            }
        }
    }
}
