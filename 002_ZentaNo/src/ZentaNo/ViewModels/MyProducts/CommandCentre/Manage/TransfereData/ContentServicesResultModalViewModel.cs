/*
 * Abstract base for content services result modals, which sets the shared title and offers a close
 * command.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Models;
using ZentaNo.Responses;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData
{
    public abstract class ContentServicesResultModalViewModel : MyProductsBaseViewModel
    {
        private IMvxCommand _closeCommand;
        public ContentServicesResultModalViewModel()
        {
            Title = "Content Services";
        }

        /// <summary>
        /// Hides the modal popup first, then runs the inherited GoBack command.
        /// </summary>
        public IMvxCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxCommand(() =>
        {
            BaseViewModel.HideModalPopup();
            GoBack.Execute();
        }));
        

    }
}
