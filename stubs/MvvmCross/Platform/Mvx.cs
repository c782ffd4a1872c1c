// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Mvx): the static front of the IoC container and of the trace.
// Trace/Warning/Error go to the IMvxTrace in the container, or to MvxDebugTrace when none is registered.
using System;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        private const string Tag = "mvx";
        private static readonly object _lock = new object();
        private static readonly IMvxTrace _defaultTrace = new MvxDebugTrace();

        /// <summary>
        /// Makes the container on first use when none is set yet, whereas MvvmCross's Mvx does not,
        /// so its calls fail until setup has initialized the container.
        /// </summary>
        private static IMvxIoCProvider Ioc
        {
            get
            {
                var instance = MvxSimpleIoCContainer.Instance;
                if (instance != null)
                {
                    return instance;
                }

                lock (_lock)
                {
                    return MvxSimpleIoCContainer.Instance ?? MvxSimpleIoCContainer.Initialize();
                }
            }
        }

        public static bool CanResolve<TService>() where TService : class => Ioc.CanResolve<TService>();

        public static bool CanResolve(Type serviceType) => Ioc.CanResolve(serviceType);

        public static TService Resolve<TService>() where TService : class => Ioc.Resolve<TService>();

        public static bool TryResolve<TService>(out TService service) where TService : class => Ioc.TryResolve(out service);

        public static TService IocConstruct<TService>() where TService : class => Ioc.IoCConstruct<TService>();

        public static object IocConstruct(Type type) => Ioc.IoCConstruct(type);

        public static void RegisterType(Type type, Func<object> constructor)
        {
            Ioc.RegisterType(type, constructor);
        }

        public static void RegisterSingleton<TInterface>(TInterface service) where TInterface : class
        {
            Ioc.RegisterSingleton(service);
        }

        // The constructor runs once, on the first resolve.
        public static void RegisterSingleton<TInterface>(Func<TInterface> serviceConstructor) where TInterface : class
        {
            Ioc.RegisterSingleton(serviceConstructor);
        }

        public static void Trace(string format, params object[] args)
        {
            Write(MvxTraceLevel.Diagnostic, format, args);
        }

        public static void Warning(string format, params object[] args)
        {
            Write(MvxTraceLevel.Warning, format, args);
        }

        public static void Error(string format, params object[] args)
        {
            Write(MvxTraceLevel.Error, format, args);
        }

        private static void Write(MvxTraceLevel level, string format, object[] args)
        {
            IMvxTrace trace;
            if (!TryResolve(out trace))
            {
                trace = _defaultTrace;
            }

            if (args == null || args.Length == 0)
            {
                trace.Trace(level, Tag, format);
            }
            else
            {
                trace.Trace(level, Tag, format, args);
            }
        }
    }
}
