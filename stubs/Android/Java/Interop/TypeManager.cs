// Stand-in for Mono.Android's Java.Interop.TypeManager: the table from Java class names to .NET type names that
// generated bindings register. Kept in memory; nothing asks Java for classes here.
using System;
using System.Collections.Generic;

namespace Java.Interop
{
    public static class TypeManager
    {
        private static readonly List<(string Package, Converter<string, Type> Lookup)> _packages = new List<(string, Converter<string, Type>)>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            lock (_packages)
            {
                for (var i = 0; i < packages.Length; i++)
                    _packages.Add((packages[i], lookups[i]));
            }
        }

        // Mappings are "java/class/Name:Managed.Type.Name" lines; returns the managed name for the Java one.
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            var prefix = javaType + ":";
            foreach (var mapping in mappings)
            {
                if (mapping.StartsWith(prefix, StringComparison.Ordinal))
                    return mapping.Substring(prefix.Length).Replace('/', '+');
            }
            return null;
        }
    }
}
