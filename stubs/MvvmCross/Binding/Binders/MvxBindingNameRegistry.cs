// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Binders): default binding names by type; the most derived class
// with an entry wins, then the first interface with one.
using System;
using System.Collections.Generic;

namespace MvvmCross.Binding.Binders
{
    public class MvxBindingNameRegistry : IMvxBindingNameLookup, IMvxBindingNameRegistry
    {
        private readonly Dictionary<Type, string> _names = new Dictionary<Type, string>();
        private readonly object _lock = new object();

        public void AddOrOverwrite(Type type, string name)
        {
            lock (_lock)
            {
                _names[type] = name;
            }
        }

        public string DefaultFor(Type type)
        {
            lock (_lock)
            {
                string name;
                for (var current = type; current != null; current = current.BaseType)
                {
                    if (_names.TryGetValue(current, out name))
                    {
                        return name;
                    }
                }

                foreach (var implemented in type.GetInterfaces())
                {
                    if (_names.TryGetValue(implemented, out name))
                    {
                        return name;
                    }
                }

                return null;
            }
        }
    }
}
