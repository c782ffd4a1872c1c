/*
 * Failure screen shown after an airtime transfer; its retry command reopens
 * TransferAirtimeViewModel with top-up navigation parameters.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class TransferAirtimeFailureViewModel : TransferAirtimeResultModalViewModel
    {
        private IMvxCommand _tryAgainCommand;

        public override string GoogleAnalyticsTitle => "Transfer Airtime Failed | Manage";

		public IMvxCommand TryAgainCommand => _tryAgainCommand ?? (_tryAgainCommand = new MvxCommand(() => ShowViewModel<TransferAirtimeViewModel>(CreateProductBaseNavigation(Enumerations.CommandCentreColumn.TopUp))));
	}

}
