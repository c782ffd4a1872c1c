/*
 * Success screen after an airtime transfer; it inherits the close handling and adds a command that
 * opens the transfer screen again.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class TransferAirtimeSuccessViewModel : TransferAirtimeResultModalViewModel
    {
        private IMvxCommand _sendMoreAirtimeCommand;

        public override string GoogleAnalyticsTitle
        {
            get { return "Transfer Airtime Successful | Manage"; }
        }

        public IMvxCommand SendMoreAirtimeCommand
        {
            get
            {
                return _sendMoreAirtimeCommand ?? (_sendMoreAirtimeCommand = new MvxCommand(() =>
                {
                    // Passes a navigation object built for the TopUp column.
                    ShowViewModel<TransferAirtimeViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
                }));
            }
        }
    }
}
