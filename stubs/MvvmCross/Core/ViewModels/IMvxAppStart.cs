// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): what the platform calls once set up, to show the first screen.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }
}
