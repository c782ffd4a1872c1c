/*
 * Confirmation screen shown once the out-of-bundle preference is saved. It sets a fixed title and
 * offers a close command that asks the presenter to close the synthetic modal holding it.
 */
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.OutOfBundleBehaviour
{
	public class OutOfBundleSuccessViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "OutOfBundleSuccessViewModel"; }
		}

		public OutOfBundleSuccessViewModel()
		{
			Title = "Success";
		}

		private IMvxCommand _closeCommand;

		public IMvxCommand CloseCommand
		{
			get
			{
				// The command is built on first read and cached, so every binding gets the same
				// instance.
				return _closeCommand ?? (_closeCommand = new MvxCommand(
					 (() => { ChangePresentation(new ClosePresentationHint { CloseType = CloseType.CloseSyntheticModal}); })
				));
			}
		}
	}
}
