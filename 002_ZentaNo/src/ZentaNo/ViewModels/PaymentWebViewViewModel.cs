/*
 * Drives a payment web view. Init copies the title and payment details from the navigation
 * payload. The success and failure commands open the payment result screen, and the close command
 * pops the view. Both result commands serialize a PaymentResultNavigation built from a flag and
 * the same PaymentNavigation, so one result screen serves both outcomes. The URL constants cover
 * four payment flows, each with start, success, failure and cancel addresses; this class declares
 * them for other code and never reads them itself.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Navigation;
using ZentaNo.Helpers;
using ZentaNo.Models;
using Newtonsoft.Json;
using System.Reactive;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
	public class PaymentWebViewViewModel : BaseViewModel
	{
		public const string BasePaymentDomain = "https://apps.carrier.example";
		public const string BaseGetAirtimePaymentDomain = "https://apps.carrier.example";

		public const string BillPayment = "https://apps.carrier.example/fascis/cc/pb/mad";
		public const string BillPaymentSuccess = "https://apps.carrier.example/fascis/cc/pb/success";
		public const string BillPaymentFailure = "https://apps.carrier.example/fascis/cc/pb/mad/fascis/cc/pb/fail";
		public const string BillPaymentCancel = "https://apps.carrier.example/fascis/cc/pb/mad/fascis/cc/pb/cancel";

		public const string BillPurchaseBundlePayment = "https://apps.carrier.example/fascis/cc/bp/mad";
		public const string BillPurchaseBundlePaymentSuccess = "https://apps.carrier.example/fascis/cc/bp/success";
		public const string BillPurchaseBundlePaymentFailure = "https://apps.carrier.example/fascis/cc/bp/fail";
		public const string BillPurchaseBundlePaymentCancel = "https://apps.carrier.example/fascis/cc/bp/cancel";

		public const string ISPTopUpPayment = "https://apps.carrier.example/fascis/cc/ti/mad";
		public const string ISPTopUpPaymentSuccess = "https://apps.carrier.example/fascis/cc/ti/success";
		public const string ISPTopUpPaymentFailure = "https://apps.carrier.example/fascis/cc/ti/fail";
		public const string ISPTopUpPaymentCancel = "https://apps.carrier.example/fascis/cc/ti/cancel"; 

		public const string GetAirtimePayment = "https://apps.carrier.example/fascis/cc/air/mad";
		public const string GetAirtimeSuccess = "https://apps.carrier.example/fascis/cc/air/success";
		public const string GetAirtimeFailure = "https://apps.carrier.example/fascis/cc/air/fail";
		public const string GetAirtimeCancel = "https://apps.carrier.example/fascis/cc/air/cancel";

		public override string GoogleAnalyticsTitle {
			get { return "Payment Web view"; }
		}

		/// <summary>
		/// Must run before either result command executes, because both commands read
		/// PaymentNavigation when they build the result, and until then it is null.
		/// </summary>
		public void Init (PaymentNavigation paymentNavigation)
		{
            Title = paymentNavigation.Title;
            PaymentNavigation = paymentNavigation;
		}

		#region properties

		public PaymentNavigation PaymentNavigation {
			get;
			set;
		}

		public DismissalType DismissType {
			get;
			private set;
		}

		#endregion

		#region Commands

		IMvxCommand _successCommand;

		/// <summary>
		/// Created on first read and cached in the backing field, so every binding gets the same
		/// command instance.
		/// </summary>
		public IMvxCommand SuccessCommand {
			get {
				// The result travels as a JSON string in a parameter named prn, and the receiving
				// view model has to deserialize it back into a PaymentResultNavigation.
				return _successCommand ??
				(_successCommand = new MvxCommand (() => ShowViewModel<PayBillFinalViewModel> (new { prn = JsonConvert.SerializeObject (new PaymentResultNavigation (true, PaymentNavigation)) })));
			}
		}

		IMvxCommand _failedCommand;

		public IMvxCommand FailedCommand {
			get {
				// Same navigation as SuccessCommand, with the flag set to false.
				return _failedCommand ??
				(_failedCommand = new MvxCommand (() => ShowViewModel<PayBillFinalViewModel> (new { prn = JsonConvert.SerializeObject (new PaymentResultNavigation (false, PaymentNavigation)) })));
			}
		}

		IMvxCommand _closeCommand;

		public IMvxCommand CloseCommand {
			get {
				return _closeCommand ??
				(_closeCommand = new MvxCommand (CloseCommandAction));
			}
		}
		#endregion

		void CloseCommandAction ()
		{
            ChangePresentation(new ClosePresentationHint () {
                CloseType = CloseType.Pop,
            });
		}
	}
}
