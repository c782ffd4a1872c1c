// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): AddAll adds every concrete view model class of an
// assembly; a name that two classes share keeps the first added.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Core.ViewModels
{
    public class MvxViewModelByNameLookup : IMvxViewModelByNameLookup, IMvxViewModelByNameRegistry
    {
        private readonly Dictionary<string, Type> _byName = new Dictionary<string, Type>();

        public bool TryLookupByName(string name, out Type viewModelType)
        {
            return _byName.TryGetValue(name, out viewModelType);
        }

        public void Add(Type viewModelType)
        {
            // MvvmCross's lookup stores each class under its name, so a later class with the same
            // name replaces the earlier one.
            if (!_byName.ContainsKey(viewModelType.Name))
            {
                _byName[viewModelType.Name] = viewModelType;
            }
        }

        public void AddAll(Assembly assembly)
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

            foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters
                                                  && typeof(IMvxViewModel).IsAssignableFrom(t)))
            {
                Add(type);
            }
        }
    }
}
