// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the bundle, string data by name. Read makes an object and
// fills its simple properties (strings, numbers, enums, dates, ...) by name.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle() : this(null)
        {
        }

        public MvxBundle(IDictionary<string, string> data)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }

        public object Read(Type type)
        {
            var instance = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : Mvx.IocConstruct(type);
            var properties = type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && MvxValueConversion.IsSimpleType(p.PropertyType));
            foreach (var property in properties)
            {
                string text;
                object value;
                if (Data.TryGetValue(property.Name, out text) && MvxValueConversion.TryParse(text, property.PropertyType, out value))
                {
                    property.SetValue(instance, value);
                }
            }

            return instance;
        }
    }
}
