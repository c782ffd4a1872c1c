/*
 * Backs the usage-analysis view of the current bill: it holds the months of usage and which one is
 * selected, plus dispute and email-invoice actions. Init deserializes the financial account and
 * the list of usage months from JSON and preselects the last entry. The billing manager is pulled
 * from the MvvmCross container in the constructor rather than passed in. The dispute command
 * forwards the financial account as JSON, and the email command forwards the selected month
 * summary's date.
 */
using System;
using Newtonsoft.Json;
using PCLCrypto;
using ZentaNo.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Linq;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
	public class CurrentBillUsageViewModel : BaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "Current Bill (Usage Analysis) | My Bill"; }
		}

		protected IBillingManager BillingManager { get; private set; }
		public CurrentBillUsageViewModel () : base ()
		{  
			// This is resolved from the Mvx container, so an IBillingManager registration must
			// exist before this view model is constructed.
			BillingManager = Mvx.Resolve<IBillingManager> ();
		}

		public void Init(string source, string financialAccount, string usageMonths)
		{
			FinancialAccount = JsonConvert.DeserializeObject<Responses.FinancialAccount>(financialAccount);
			UsageMonths = JsonConvert.DeserializeObject<List<UsageAnalysisModel>>(usageMonths);
			// Picks the last month in the list. A null list makes the null-conditional yield null,
			// and an empty list makes LastOrDefault yield null too, so SelectedUsage can be null.
			SelectedUsage = UsageMonths?.LastOrDefault ();
			Source = source;
		}

		public bool DisplayDisputeButton
		{
			get { return FinancialAccount != null; }
		}

        public CurrentBillMonthlySummaryModel SelectedMonthSummary { get; set; }

        Responses.FinancialAccount _financialAccount;
		public Responses.FinancialAccount FinancialAccount
		{
			get { return _financialAccount; }
			// Raised after each set so the dispute button tracks whether an account is present.
			set { SetProperty (ref _financialAccount, value);
				RaisePropertyChanged (() => DisplayDisputeButton);
			}
		}

		#region UsageTrend
		string _accountNumber;
		public string AccountNumber
		{
			get { return _accountNumber; }
			set { SetProperty (ref _accountNumber, value); }
		}

		string _baNumber;
		public string BANumber
		{
			get { return _baNumber; }
			set { SetProperty (ref _baNumber, value); }
		}

		DateTime _startDate;
		public DateTime StartDate
		{
			get { return _startDate; }
			set { SetProperty (ref _startDate, value); }
		}

		DateTime _endDate;
		public DateTime EndDate
		{
			get { return _endDate; }
			set { SetProperty (ref _endDate, value); }
		}

		#endregion UsageTrend

		#region UsageHistory

		List<UsageAnalysisModel> _usageMonths;
		public List<UsageAnalysisModel> UsageMonths
		{
			get { return _usageMonths; }
			set { SetProperty (ref _usageMonths, value); }
		}

		UsageAnalysisModel _selectedUsage;
		public UsageAnalysisModel SelectedUsage
		{
			get { return _selectedUsage; }
			set { SetProperty (ref _selectedUsage, value); } 
		}
		#endregion UsageHistory

		string _source;
		public string Source
		{
			get { return _source; }
			set { SetProperty (ref _source, value); }
		}

		IMvxCommand _disputeCommand;
		public IMvxCommand DisputeCommand
		{
			get
			{
				// The command is cached after the first read, and it serializes whatever
				// FinancialAccount holds at execution time.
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
                // Init does not set SelectedMonthSummary, so it must be assigned before this
                // command executes.
                return _emailInvoiceCommand ??
                    (_emailInvoiceCommand = new MvxCommand(() => ShowViewModel<EmailBillViewModel>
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
