// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Bindings.Target.Construction): makes the target binding for a
// target object and a target name (a property, an event or a custom binding name).
namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactory
    {
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }
}
