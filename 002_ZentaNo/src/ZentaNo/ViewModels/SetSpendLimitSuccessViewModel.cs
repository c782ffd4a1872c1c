/*
 * Final screen after a spend limit is set, opened both by the monthly path and by the confirm
 * step; the constructor fixes the title, and the close command dismisses the synthetic modal
 * through a presentation hint.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Models;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
	public class SetSpendLimitSuccessViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle {
			get { return "Set Spend Limit Success | Manage"; }

		}

		public SetSpendLimitSuccessViewModel ()
		{
			Title = "Set Spend Limit";
		}

		#region Commands
		IMvxCommand _closeCommand;

		public IMvxCommand CloseCommand {
			get {
				return _closeCommand ??
				(_closeCommand = new MvxCommand (CloseCommandAction));
			}
		}


		void CloseCommandAction ()
		{
			ChangePresentation (new ClosePresentationHint () {
				CloseType = CloseType.CloseSyntheticModal,
			});
		}
		#endregion
	}
}
