// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): makes a view model ready for a request.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState);
    }
}
