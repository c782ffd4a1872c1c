// Stand-in for MvvmCross 4.x (MvvmCross.Platform.IoC): the IoC container that Mvx.* forwards to.
using System;

namespace MvvmCross.Platform.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;

        bool CanResolve(Type type);

        T Resolve<T>() where T : class;

        bool TryResolve<T>(out T resolved) where T : class;

        T IoCConstruct<T>() where T : class;

        object IoCConstruct(Type type);

        void RegisterType(Type t, Func<object> constructor);

        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;

        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
    }
}
