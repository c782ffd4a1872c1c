// Stand-in for MvvmCross 4.x (MvvmCross.Core.Views): shows views for view model requests and applies presentation hints.
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);

        void ChangePresentation(MvxPresentationHint hint);
    }
}
