/*
 * Failure screen for a data transfer. On top of the base close behaviour, it adds a retry command
 * that opens TransferDataViewModel with navigation built for the TopUp column.
 */
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData
{
	public class TransferDataFailureViewModel : TransferDataResultModalViewModel
	{

		public override string GoogleAnalyticsTitle
		{
			get { return "Transfer Data Failed | Manage"; }
		}

		private IMvxCommand _tryAgainCommand;

		public IMvxCommand TryAgainCommand
		{
			get
			{
				return _tryAgainCommand ?? (_tryAgainCommand = new MvxCommand(
				                           () => {
												ShowViewModel<TransferDataViewModel>(CreateProductBaseNavigation(CommandCentreColumn.TopUp));
				                           }
				                       ));
			}
		}
	}
}
