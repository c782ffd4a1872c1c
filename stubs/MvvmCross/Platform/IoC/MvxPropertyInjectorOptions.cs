// Stand-in for MvvmCross 4.x (MvvmCross.Platform.IoC): which properties the IoC container injects after construction.
namespace MvvmCross.Platform.IoC
{
    public enum MvxPropertyInjection
    {
        None,
        MvxInjectInterfaceProperties,
        AllInterfaceProperties
    }

    public interface IMvxPropertyInjectorOptions
    {
        MvxPropertyInjection InjectIntoProperties { get; }

        bool ThrowIfPropertyInjectionFails { get; }
    }

    public class MvxPropertyInjectorOptions : IMvxPropertyInjectorOptions
    {
        public MvxPropertyInjection InjectIntoProperties { get; set; }

        public bool ThrowIfPropertyInjectionFails { get; set; }

        // Inject the interface-typed properties marked [MvxInject]; a property that cannot be resolved is left alone.
        public static IMvxPropertyInjectorOptions MvxInject { get; } = new MvxPropertyInjectorOptions
        {
            InjectIntoProperties = MvxPropertyInjection.MvxInjectInterfaceProperties
        };
    }
}
