// Stand-in for MvvmCross 4.x (MvvmCross.Platform.IoC): the IoC container. Types are registered as singletons
// (an instance, or a constructor called once on first use) or as dynamic types (constructed on every resolve).
// IoCConstruct picks the public constructor with the most parameters that it can fill from the container
// (optional parameters fall back to their defaults), then injects properties as the options say.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using MvvmCross.Platform.Exceptions;

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();
        private readonly object _lock = new object();
        private readonly IMvxIocOptions _options;

        public MvxSimpleIoCContainer(IMvxIocOptions options = null)
        {
            _options = options ?? new MvxIocOptions();
        }

        public static IMvxIoCProvider Instance { get; private set; }

        /// <summary>
        /// Always makes a new container and replaces Instance, whereas MvvmCross's Initialize
        /// returns the existing container when one is already set.
        /// </summary>
        public static IMvxIoCProvider Initialize(IMvxIocOptions options = null)
        {
            Instance = new MvxSimpleIoCContainer(options);
            return Instance;
        }

        public bool CanResolve<T>() where T : class
        {
            return CanResolve(typeof(T));
        }

        public bool CanResolve(Type type)
        {
            lock (_lock)
            {
                return _resolvers.ContainsKey(type);
            }
        }

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            object resolved;
            if (!TryResolve(type, out resolved))
            {
                throw new MvxIoCResolveException("Failed to resolve type {0}", type.FullName);
            }

            return resolved;
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            object value;
            var found = TryResolve(typeof(T), out value);
            resolved = (T)value;
            return found;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            Func<object> resolver;
            lock (_lock)
            {
                _resolvers.TryGetValue(type, out resolver);
            }

            resolved = resolver?.Invoke();
            return resolver != null;
        }

        public T IoCConstruct<T>() where T : class
        {
            return (T)IoCConstruct(typeof(T));
        }

        public object IoCConstruct(Type type)
        {
            var constructors = type.GetConstructors(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length)
                .ToList();
            if (type.IsAbstract || constructors.Count == 0)
            {
                throw new MvxIoCResolveException("Failed to construct {0}: it has no public constructor", type.FullName);
            }

            string missing = null;
            // If a constructor's parameters cannot all be filled, the loop tries the next one with
            // fewer parameters; MvvmCross uses only one constructor and throws when a parameter
            // cannot be resolved.
            foreach (var constructor in constructors)
            {
                object[] arguments;
                if (!TryGetArguments(constructor, out arguments, out missing))
                {
                    continue;
                }

                object instance;
                try
                {
                    instance = constructor.Invoke(arguments);
                }
                catch (TargetInvocationException exception)
                {
                    // The constructor's own exception is rethrown as it is, with its stack trace
                    // kept; MvvmCross instead wraps it in an MvxIoCResolveException that names the
                    // type.
                    ExceptionDispatchInfo.Capture(exception.InnerException ?? exception).Throw();
                    throw;
                }

                InjectProperties(instance);
                return instance;
            }

            throw new MvxIoCResolveException("Failed to construct {0}: cannot resolve parameter {1}", type.FullName, missing);
        }

        public void RegisterType(Type t, Func<object> constructor)
        {
            SetResolver(t, constructor);
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            RegisterSingleton(typeof(TInterface), theObject);
        }

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            RegisterSingleton(typeof(TInterface), () => theConstructor());
        }

        public void RegisterSingleton(Type tInterface, object theObject)
        {
            SetResolver(tInterface, () => theObject);
        }

        public void RegisterSingleton(Type tInterface, Func<object> theConstructor)
        {
            SetResolver(tInterface, new MvxLazySingleton(tInterface, theConstructor).GetValue);
        }

        private void SetResolver(Type type, Func<object> resolver)
        {
            lock (_lock)
            {
                _resolvers[type] = resolver;
            }
        }

        private bool TryGetArguments(ConstructorInfo constructor, out object[] arguments, out string missing)
        {
            var parameters = constructor.GetParameters();
            arguments = new object[parameters.Length];
            missing = null;
            for (var i = 0; i < parameters.Length; i++)
            {
                object value;
                if (TryResolve(parameters[i].ParameterType, out value))
                {
                    arguments[i] = value;
                }
                else if (parameters[i].HasDefaultValue)
                {
                    arguments[i] = parameters[i].DefaultValue;
                }
                else
                {
                    missing = parameters[i].ParameterType.FullName + " " + parameters[i].Name;
                    return false;
                }
            }

            return true;
        }

        private void InjectProperties(object instance)
        {
            var options = _options.PropertyInjectorOptions;
            if (options == null || options.InjectIntoProperties == MvxPropertyInjection.None)
            {
                return;
            }

            var properties = instance.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(p => p.CanWrite && p.PropertyType.IsInterface && p.GetIndexParameters().Length == 0)
                .Where(p => options.InjectIntoProperties == MvxPropertyInjection.AllInterfaceProperties
                            || p.IsDefined(typeof(MvxInjectAttribute), true));
            foreach (var property in properties)
            {
                object value;
                if (TryResolve(property.PropertyType, out value))
                {
                    property.SetValue(instance, value);
                }
                else if (options.ThrowIfPropertyInjectionFails)
                {
                    throw new MvxIoCResolveException("Failed to inject property {0} of {1}", property.Name, instance.GetType().FullName);
                }
            }
        }
    }
}
