// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): the hint Close(viewModel) sends: close that view model's view.
namespace MvvmCross.Core.ViewModels
{
    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; private set; }
    }
}
