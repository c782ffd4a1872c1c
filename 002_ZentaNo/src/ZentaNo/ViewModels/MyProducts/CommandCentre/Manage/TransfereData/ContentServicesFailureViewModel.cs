/*
 * Screen shown when content services fail; its retry command reopens ContentServicesViewModel on
 * the top-up column of the command centre.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Models;
using ZentaNo.Responses;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData
{
    public class ContentServicesFailureViewModel : TransferDataResultModalViewModel
    {
        private IMvxCommand _tryAgainCommand;

        public override string GoogleAnalyticsTitle => "Content Services Failed | Manage";

        /// <summary>
        /// Built on first access and then cached, so every binding gets the same command instance.
        /// </summary>
        public IMvxCommand TryAgainCommand => _tryAgainCommand ?? (_tryAgainCommand = new MvxCommand(() =>
        {
            ShowViewModel<ContentServicesViewModel>(CreateProductBaseNavigation(Enumerations.CommandCentreColumn.TopUp));
        }));
    }
}
