// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the app object the setup creates and initializes.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }
}
