// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target.Construction): the target binding factory with
// custom bindings registered per (target type, name); Setup.FillTargetFactories fills it.
using System;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry : IMvxTargetBindingFactory
    {
        void AddOrOverwrite(Type targetType, string targetName, Func<object, IMvxTargetBinding> bindingCreator);
    }
}
