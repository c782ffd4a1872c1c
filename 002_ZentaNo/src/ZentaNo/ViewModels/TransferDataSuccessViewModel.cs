/*
 * Success screen after a data transfer; besides the inherited result-modal behaviour, it offers a
 * command that reopens the data transfer screen.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData;

namespace ZentaNo.ViewModels
{
    public class TransferDataSuccessViewModel : TransferDataResultModalViewModel
    {
        private IMvxCommand _sendMoreDataCommand;

        public override string GoogleAnalyticsTitle
        {
            get { return "Transfer Data Successful | Manage"; }
        }

        public IMvxCommand SendMoreDataCommand
        {
            get
            {
                return _sendMoreDataCommand ?? (_sendMoreDataCommand = new MvxCommand(() =>
                {
                    // The new screen receives a navigation object built for the TopUp column.
                    ShowViewModel<TransferDataViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
                }));
            }
        }
    }
}
