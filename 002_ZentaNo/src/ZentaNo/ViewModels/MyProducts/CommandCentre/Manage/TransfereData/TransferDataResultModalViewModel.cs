/*
 * Shared base for the transfer result screens. It sets the title and provides a close command that
 * first hides the modal popup and then executes GoBack.
 */
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData
{
	public abstract class TransferDataResultModalViewModel : MyProductsBaseViewModel
    {
        public TransferDataResultModalViewModel()
		{
			Title = "Transfer Data Bundles";
		}

		private IMvxCommand _closeCommand;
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
