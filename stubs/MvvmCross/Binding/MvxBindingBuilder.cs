// Stand-in for MvvmCross 4.x (MvvmCross.Binding): registers the binding registries in the IoC container
// (IMvxTargetBindingFactoryRegistry; IMvxValueConverterLookup/Registry with "Visibility" and "InvertedVisibility";
// IMvxBindingNameLookup/Registry) and lets the platform fill them, through the fill actions given or by overriding
// the Fill methods. A platform setup calls DoRegistration once, before views bind.
using System;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Visibility;

namespace MvvmCross.Binding
{
    public class MvxBindingBuilder
    {
        private readonly Action<IMvxTargetBindingFactoryRegistry> _fillTargetFactories;
        private readonly Action<IMvxValueConverterRegistry> _fillValueConverters;
        private readonly Action<IMvxBindingNameRegistry> _fillBindingNames;

        public MvxBindingBuilder(Action<IMvxTargetBindingFactoryRegistry> fillTargetFactories = null,
            Action<IMvxValueConverterRegistry> fillValueConverters = null, Action<IMvxBindingNameRegistry> fillBindingNames = null)
        {
            _fillTargetFactories = fillTargetFactories;
            _fillValueConverters = fillValueConverters;
            _fillBindingNames = fillBindingNames;
        }

        /// <summary>
        /// MvvmCross's own DoRegistration also registers further binding services, such as the
        /// binding parser, the binder and the source binding factory. This stub registers only the
        /// three registries below.
        /// </summary>
        public virtual void DoRegistration()
        {
            RegisterTargetFactories();
            RegisterValueConverters();
            RegisterBindingNames();
        }

        // Registers only the registries the IoC container does not have yet.
        internal void RegisterMissing()
        {
            if (!Mvx.CanResolve<IMvxTargetBindingFactoryRegistry>())
            {
                RegisterTargetFactories();
            }

            if (!Mvx.CanResolve<IMvxValueConverterLookup>())
            {
                RegisterValueConverters();
            }

            if (!Mvx.CanResolve<IMvxBindingNameLookup>())
            {
                RegisterBindingNames();
            }
        }

        protected virtual IMvxTargetBindingFactoryRegistry CreateTargetBindingRegistry()
        {
            return new MvxTargetBindingFactoryRegistry();
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            _fillTargetFactories?.Invoke(registry);
        }

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            // In MvvmCross the base FillValueConverters adds no converters. This stub adds these
            // two names itself.
            registry.AddOrOverwrite("Visibility", new MvxVisibilityValueConverter());
            registry.AddOrOverwrite("InvertedVisibility", new MvxInvertedVisibilityValueConverter());
            _fillValueConverters?.Invoke(registry);
        }

        protected virtual void FillDefaultBindingNames(IMvxBindingNameRegistry registry)
        {
            _fillBindingNames?.Invoke(registry);
        }

        private void RegisterTargetFactories()
        {
            var registry = CreateTargetBindingRegistry();
            Mvx.RegisterSingleton(registry);
            FillTargetFactories(registry);
        }

        private void RegisterValueConverters()
        {
            var registry = new MvxValueConverterRegistry();
            Mvx.RegisterSingleton<IMvxValueConverterLookup>(registry);
            Mvx.RegisterSingleton<IMvxValueConverterRegistry>(registry);
            FillValueConverters(registry);
        }

        private void RegisterBindingNames()
        {
            var registry = new MvxBindingNameRegistry();
            Mvx.RegisterSingleton<IMvxBindingNameLookup>(registry);
            Mvx.RegisterSingleton<IMvxBindingNameRegistry>(registry);
            FillDefaultBindingNames(registry);
        }
    }
}
