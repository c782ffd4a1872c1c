// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Converters): registers every public converter class of an
// assembly (with a parameterless constructor) under MvxValueConverterRegistry.NameOf its class.
using System;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Platform.Converters
{
    public static class MvxValueConverterRegistryExtensions
    {
        public static void AddOrOverwriteFrom(this IMvxValueConverterRegistry registry, Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                types = exception.Types.Where(t => t != null).ToArray();
            }

            var converterTypes = types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && t.IsVisible
                                                  && typeof(IMvxValueConverter).IsAssignableFrom(t)
                                                  && t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in converterTypes)
            {
                registry.AddOrOverwrite(MvxValueConverterRegistry.NameOf(type), (IMvxValueConverter)Activator.CreateInstance(type));
            }
        }
    }
}
