/*
 * Abstract base for transfer-airtime result modals. It sets a shared title, and its CloseCommand
 * hides the modal popup and then runs GoBack, in that order.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels
{
    public abstract class TransferAirtimeResultModalViewModel : MyProductsBaseViewModel
    {
        private IMvxCommand _closeCommand;

        public TransferAirtimeResultModalViewModel()
        {
            Title = "Transfer Airtime";
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new MvxCommand(() =>
                {
                    HideModalPopup();
                    GoBack.Execute();
                }));
            }
        }
    }
}
