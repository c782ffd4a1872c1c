/*
 * Success screen after a voucher is redeemed: Init sets the title and the mobile number shown, and
 * the close command dismisses the screen.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Helpers;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
	public class RedeemVoucherSuccessViewModel : MyProductsBaseViewModel
	{
		public override string GoogleAnalyticsTitle {
			get { return "Redeem Voucher Success | Top Up"; }

		}

		string _mobileNumber;
		public string MobileNumber {
			get { return _mobileNumber; }
			set {
				SetProperty (ref _mobileNumber, value);
			}
		}

		public void Init (string mobileNumber)
		{
			Title = "Success";
			MobileNumber = mobileNumber;
		}

		#region Commands
		IMvxCommand _closeCommand;

		public IMvxCommand CloseCommand {
			get {
				return _closeCommand ??
				(_closeCommand = new MvxCommand (CloseCommandAction));
			}
		}
		#endregion

		/// <summary>
		/// Closes through a presentation hint with CloseSyntheticModal rather than Close(this), so
		/// the platform presenter handles the removal.
		/// </summary>
		void CloseCommandAction ()
		{
			ChangePresentation (new ClosePresentationHint () {
				CloseType = CloseType.CloseSyntheticModal,
			});
		}
	}
}
