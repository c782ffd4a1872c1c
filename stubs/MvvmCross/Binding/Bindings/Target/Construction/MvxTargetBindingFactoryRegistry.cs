// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target.Construction): the target binding factory. A custom
// binding registered for the target's class (the most derived registration wins), then for one of its interfaces,
// comes first; otherwise a public property of that name is bound by reflection (two-way when the target also has
// an event <Name>Changed), otherwise an event of that name is bound to a command.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<KeyValuePair<Type, string>, Func<object, IMvxTargetBinding>> _creators =
            new Dictionary<KeyValuePair<Type, string>, Func<object, IMvxTargetBinding>>();
        private readonly object _lock = new object();

        public void AddOrOverwrite(Type targetType, string targetName, Func<object, IMvxTargetBinding> bindingCreator)
        {
            lock (_lock)
            {
                _creators[new KeyValuePair<Type, string>(targetType, targetName)] = bindingCreator;
            }
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            var type = target.GetType();
            for (var current = type; current != null; current = current.BaseType)
            {
                var binding = TryCustomBinding(current, target, targetName);
                if (binding != null)
                {
                    return binding;
                }
            }

            foreach (var implemented in type.GetInterfaces())
            {
                var binding = TryCustomBinding(implemented, target, targetName);
                if (binding != null)
                {
                    return binding;
                }
            }

            return CreateDefaultBinding(target, targetName);
        }

        protected virtual IMvxTargetBinding CreateDefaultBinding(object target, string targetName)
        {
            var property = FindProperty(target.GetType(), targetName);
            if (property != null)
            {
                var changedEvent = target.GetType().GetEvent(targetName + "Changed", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                return changedEvent != null
                    ? new MvxWithEventPropertyInfoTargetBinding(target, property, changedEvent)
                    : new MvxPropertyInfoTargetBinding(target, property);
            }

            var targetEvent = target.GetType().GetEvent(targetName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            return targetEvent != null ? new MvxEventNameTargetBinding(target, targetEvent) : null;
        }

        // The most derived public property of that name (a property hidden with "new" is found once).
        internal static PropertyInfo FindProperty(Type type, string name)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                var property = current.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
            }

            foreach (var implemented in type.GetInterfaces())
            {
                var property = implemented.GetProperty(name);
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
            }

            return null;
        }

        private IMvxTargetBinding TryCustomBinding(Type type, object target, string targetName)
        {
            Func<object, IMvxTargetBinding> creator;
            lock (_lock)
            {
                _creators.TryGetValue(new KeyValuePair<Type, string>(type, targetName), out creator);
            }

            return creator?.Invoke(target);
        }
    }
}
