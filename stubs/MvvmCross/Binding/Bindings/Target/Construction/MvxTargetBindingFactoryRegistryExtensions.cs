// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target.Construction): registration helpers, such as
// registry.RegisterCustomBindingFactory<EditText>("ImeAction", view => new EditTextImeActionBinding(view)).
using System;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TView>(this IMvxTargetBindingFactoryRegistry registry, string customName,
            Func<TView, IMvxTargetBinding> creator) where TView : class
        {
            registry.AddOrOverwrite(typeof(TView), customName, target => creator((TView)target));
        }

        // Binds targetType's property targetName with bindingType, made as new bindingType(target, propertyInfo).
        public static void RegisterPropertyInfoBindingFactory(this IMvxTargetBindingFactoryRegistry registry, Type bindingType,
            Type targetType, string targetName)
        {
            registry.AddOrOverwrite(targetType, targetName, target =>
                (IMvxTargetBinding)Activator.CreateInstance(bindingType, target,
                    MvxTargetBindingFactoryRegistry.FindProperty(target.GetType(), targetName)));
        }
    }
}
