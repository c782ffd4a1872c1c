// Stand-in for MvvmCross 4.x (MvvmCross.Binding): the binding registries the engine uses, taken from the IoC
// container; a registry nobody registered is made with MvxBindingBuilder's defaults and registered on first use.
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding
{
    internal static class MvxBindingSingletons
    {
        private static readonly object _lock = new object();

        public static IMvxTargetBindingFactoryRegistry TargetFactory => Get<IMvxTargetBindingFactoryRegistry>();

        public static IMvxValueConverterLookup Converters => Get<IMvxValueConverterLookup>();

        public static IMvxBindingNameLookup BindingNames => Get<IMvxBindingNameLookup>();

        private static T Get<T>() where T : class
        {
            T service;
            if (Mvx.TryResolve(out service))
            {
                return service;
            }

            lock (_lock)
            {
                if (!Mvx.TryResolve(out service))
                {
                    new MvxBindingBuilder().RegisterMissing();
                    service = Mvx.Resolve<T>();
                }

                return service;
            }
        }
    }
}
