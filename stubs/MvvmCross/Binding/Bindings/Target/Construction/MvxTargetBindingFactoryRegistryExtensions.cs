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
    }
}
