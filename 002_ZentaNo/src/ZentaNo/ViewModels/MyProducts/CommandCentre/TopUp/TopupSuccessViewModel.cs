/*
 * Adds a fixed analytics title to TopupDataResultModalViewModel and a command that opens
 * AdvanceTopUpViewModel without parameters.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp
{
    public class TopupSuccessViewModel : TopupDataResultModalViewModel
    {
        private IMvxCommand _sendMoreDataCommand;

        public override string GoogleAnalyticsTitle
        {
            get { return "Emergency TopUp  | Manage"; }
        }

        public IMvxCommand SendMoreDataCommand
        {
            get
            {
                // Created on first use and then reused for every binding.
                return _sendMoreDataCommand ?? (_sendMoreDataCommand = new MvxCommand(() =>
                {
                    ShowViewModel<AdvanceTopUpViewModel>();
                }));
            }
        }
    }
}
