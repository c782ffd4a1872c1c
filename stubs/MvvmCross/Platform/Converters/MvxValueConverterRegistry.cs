// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Converters): the converter registry. NameOf gives the name
// MvvmCross registers a converter class under: its name without the "ValueConverter" or "Converter" ending
// (FooValueConverter and FooConverter both register as "Foo").
using System;
using System.Collections.Generic;

namespace MvvmCross.Platform.Converters
{
    public class MvxValueConverterRegistry : IMvxValueConverterLookup, IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();
        private readonly object _lock = new object();

        public IMvxValueConverter Find(string converterName)
        {
            if (string.IsNullOrEmpty(converterName))
            {
                return null;
            }

            lock (_lock)
            {
                IMvxValueConverter converter;
                // A name that is not registered gives null silently in this stub; MvvmCross also
                // traces the miss.
                return _converters.TryGetValue(converterName, out converter) ? converter : null;
            }
        }

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (_lock)
            {
                _converters[name] = converter;
            }
        }

        public static string NameOf(Type converterType)
        {
            var name = converterType.Name;
            foreach (var ending in new[] { "ValueConverter", "Converter" })
            {
                if (name.EndsWith(ending, StringComparison.Ordinal) && name.Length > ending.Length)
                {
                    return name.Substring(0, name.Length - ending.Length);
                }
            }

            return name;
        }
    }
}
