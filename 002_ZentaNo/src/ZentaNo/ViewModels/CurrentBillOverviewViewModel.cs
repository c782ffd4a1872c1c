/*
 * Presents the overview of a customer's current bill and offers pay, dispute and email-invoice
 * actions. Init rebuilds the billing detail and the financial account from JSON, then stores the
 * source and fixed-or-mobile strings. Each command is built lazily and forwards state to the next
 * screen. Paying packs the account number, source, line type and total due into a payment
 * navigation request. Disputing passes the financial account as JSON, and emailing passes the
 * selected month's date.
 */
using Newtonsoft.Json;
using PCLCrypto;
using ZentaNo.Models;
using System.Net.Http;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using ZentaNo.Navigation;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class CurrentBillOverviewViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "Current Bill (Overview) | My Bill"; }
		}

		/// <summary>
		/// Init does not set this. The email command reads its ForDate, so it must be assigned
		/// before that command runs.
		/// </summary>
		public CurrentBillMonthlySummaryModel SelectedMonthSummary { get; set; }


		bool _noOverview;
		public bool NoOverview
		{
			get { return _noOverview; }
			set { SetProperty (ref _noOverview, value); }
		}

		BillingDetailViewModel _billingDetail;
		public BillingDetailViewModel BillingDetail
		{
			get { return _billingDetail; }
			set { SetProperty (ref _billingDetail, value); }
		}

		/// <summary>
		/// True only when a financial account was supplied, since the dispute screen is handed that
		/// account.
		/// </summary>
		public bool DisplayDisputeButton
		{
			get { return FinancialAccount != null; }
		}

		Responses.FinancialAccount _financialAccount;
		public Responses.FinancialAccount FinancialAccount
		{
			get { return _financialAccount; }
			// DisplayDisputeButton depends on this value, so its change notice is raised after
			// every set, even when SetProperty finds no change.
			set { SetProperty (ref _financialAccount, value);
				RaisePropertyChanged (() => DisplayDisputeButton);
			}
		}
		string _source;
		public string Source
		{
			get { return _source; }
			set { SetProperty (ref _source, value); }
		}
        string _fixedOrMobile;
        public string FixedOrMobile
        {
            get { return _fixedOrMobile; }
            set { SetProperty(ref _fixedOrMobile, value); }
        }

		public void Init (string billingDetail, string financialAccount, string source, string fixedOrMobile)
		{   
			BillingDetail = JsonConvert.DeserializeObject<BillingDetailViewModel>(billingDetail);
			FinancialAccount = JsonConvert.DeserializeObject<Responses.FinancialAccount>(financialAccount);
			Source = source;
            FixedOrMobile = fixedOrMobile;
		}

		IMvxCommand _payNowCommand;
		public IMvxCommand PayNowCommand
		{
			get
			{
                // The final argument, false, is passed unchanged to CreatePayBillRequest, and the
                // resulting request travels to PayBillViewModel as a JSON string.
                return _payNowCommand ?? (_payNowCommand = new MvxCommand(() => ShowViewModel<PayBillViewModel> (
                    new { paymentNav = JsonConvert.SerializeObject(PaymentNavigation.CreatePayBillRequest(FinancialAccount.AccountNumber, Source, FixedOrMobile, BillingDetail.TotalDue, false)) }
                    )));
            }
		}

		IMvxCommand _disputeCommand;
		public IMvxCommand DisputeCommand
		{
			get
			{
				return _disputeCommand ?? (_disputeCommand = new MvxCommand(() => ShowViewModel<DisputeBillViewModel>(
					new
					{
						financialAccountStr = JsonConvert.SerializeObject(FinancialAccount)
					})));
			}
		}

		IMvxCommand _emailInvoiceCommand;
		public IMvxCommand EmailInvoiceCommand
		{
			get
			{
				return _emailInvoiceCommand ?? 
					(_emailInvoiceCommand = new MvxCommand (() => ShowViewModel<EmailBillViewModel> 
						(
							new 
							{
								selectedMonth = JsonConvert.SerializeObject(SelectedMonthSummary.ForDate)
							}
						)));
            }
		}
	}
}
