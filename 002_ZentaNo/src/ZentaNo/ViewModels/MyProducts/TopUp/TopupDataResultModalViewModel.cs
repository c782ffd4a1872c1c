/*
 * Abstract base for top-up result modals, giving them a fixed title and a close command that hides
 * the modal popup, then navigates back.
 */
using ZentaNo.Exceptions;
using MvvmCross.Core.ViewModels;
using System.Net.Http;
using ZentaNo.Managers;
using ZentaNo.Responses;
using ZentaNo.Helpers;
using ZentaNo.Services;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp
{
    public abstract class TopupDataResultModalViewModel : MyProductsBaseViewModel
    {
        private IMvxCommand _closeCommand;

        public TopupDataResultModalViewModel()
        {
            Title = "Emergency TopUp  | Manage";
        }
        
        public IMvxCommand CloseCommand
        {
            get
            {
                // Built on first read and cached, so every binding shares one command instance.
                return _closeCommand ?? (_closeCommand = new MvxCommand(() =>
                {
                    BaseViewModel.HideModalPopup();
                    GoBack.Execute();
                }));
            }
        }
    }
}
