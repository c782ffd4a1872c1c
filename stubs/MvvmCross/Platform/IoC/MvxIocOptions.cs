// Stand-in for MvvmCross 4.x (MvvmCross.Platform.IoC): the IoC container's options, made by MvxSetup.CreateIocOptions.
namespace MvvmCross.Platform.IoC
{
    public interface IMvxIocOptions
    {
        IMvxPropertyInjectorOptions PropertyInjectorOptions { get; }
    }

    public class MvxIocOptions : IMvxIocOptions
    {
        public MvxIocOptions()
        {
            PropertyInjectorOptions = new MvxPropertyInjectorOptions();
        }

        public IMvxPropertyInjectorOptions PropertyInjectorOptions { get; set; }
    }
}
