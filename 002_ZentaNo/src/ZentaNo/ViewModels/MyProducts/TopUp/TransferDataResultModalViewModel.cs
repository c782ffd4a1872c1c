/*
 * Abstract base for data-transfer result modals: it sets the title and supplies a close command
 * that hides the popup first, then navigates back.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public abstract class TransferDataResultModalViewModel : MyProductsBaseViewModel
    {
        private IMvxCommand _closeCommand;

        public TransferDataResultModalViewModel()
        {
            Title = "Transfer Data";
        }

        public IMvxCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxCommand(() =>
        {
            HideModalPopup();
            GoBack.Execute();
        }));
    }
}
