using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Helpers;
using ZentaNo.Exceptions;
using MvvmCross.Platform;
using ZentaNo.Models;
using ZentaNo.Responses;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Navigation;
#if __IOS__
using ZentaNo.iOS.Helpers;
#endif

namespace ZentaNo.ViewModels
{
    public class CurrentBillViewModel : BaseViewModel
    {
        public delegate void ValueChangedEventHandler(CurrentBillMonthlySummaryModel value);
        public event ValueChangedEventHandler ValueChanged;

        FinancialAccount _financialAccount;
        string _accountNumber;
        string _banNumber;
        double? _totalAmountOutstanding;
        DateTime? _paymentDueDate;
        DateTime _startDate;
        DateTime _endDate;
        BillingDetailViewModel _billingDetail;
        List<UsageAnalysisModel> _usageMonths;
        string _eftReferenceNumber;
        string _friendlyName;
        List<CurrentBillMonthlySummaryModel> _financialAccountSummary;
        bool _isMobileType;
        LoadingStateType _fetchBillsStatus;
        MyBillItemViewModel _myBillItem;
        string _source;

        public CurrentBillOverviewViewModel OverviewVM;

        protected IBillingManager BillingManager { get; private set; }
        protected IUserAccountManager UserAccountManager { get; private set; }

        public event EventHandler AccountDataLoaded;
        public bool DisplayDisputeButton
        {
            get { return FinancialAccount != null; }
        }

        public string EftReferenceNumber
        {
            get
            {
                return _eftReferenceNumber;
            }
            set
            {
                SetProperty(ref _eftReferenceNumber, value);
            }
        }

        public FinancialAccount FinancialAccount
        {
            get
            {
                return _financialAccount;
            }
            set
            {
                SetProperty(ref _financialAccount, value);
                RaisePropertyChanged(() => DisplayDisputeButton);
            }
        }

        public string FriendlyName
        {
            get { return _friendlyName; }
            set { SetProperty(ref _friendlyName, value); }
        }

		public string AccountNumber
        {
			get { return _accountNumber; }
			set { SetProperty(ref _accountNumber, value); }
        }

		public string BanNumber 
		{
			get { return _banNumber; }
			set { SetProperty(ref _banNumber, value); }
		}

		public double? TotalAmountOutstanding
        {
			get { return _totalAmountOutstanding; }
			set { SetProperty(ref _totalAmountOutstanding, value); }
        }

		public DateTime StartDate
		{
			get { return _startDate; }
			set { SetProperty(ref _startDate, value); }
		}
		public DateTime? PaymentDueDate
        {
			get { return _paymentDueDate; }
			set { SetProperty(ref _paymentDueDate, value); }
		}

		public DateTime EndDate
		{
			get { return _endDate; }
			set { SetProperty(ref _endDate, value); }
		}

        public BillingDetailViewModel BillingDetail
        {
            get 
            { 
                return _billingDetail;
            }
            set
            {
                SetProperty(ref _billingDetail, value);
            }
        }

        public List<UsageAnalysisModel> UsageMonths
        {
            get 
            { 
                return _usageMonths;
            }
            set
            {
                SetProperty(ref _usageMonths, value);
            }
        }

        public List<CurrentBillMonthlySummaryModel> FinancialAccountSummary
        {
            get
            {
                return _financialAccountSummary;
            }
            set
            {
                SetProperty(ref _financialAccountSummary, value);
            }
        }

        public bool IsMobileType
        {
            get
            {
                return _isMobileType;
            }
            set
            {
                SetProperty(ref _isMobileType, value);
            }
        }

        public LoadingStateType FetchBillsStatus
        {
            get
            {
                return _fetchBillsStatus;
            }
            set { SetProperty(ref _fetchBillsStatus, value); }
        }

        public MyBillItemViewModel MyBillItem
        {
            get
            {
                return _myBillItem;
            }
            set
            {
                SetProperty(ref _myBillItem, value);
            }
        }

        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                SetProperty(ref _source, value);
            }
        }

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Current Bill | My Bill";
            }
        }

        public CurrentBillMonthlySummaryModel SelectedMonthSummary
        {
            get
            {
                return _selectedMonthSummary;
            }
            set
            {
                SetProperty(ref _selectedMonthSummary, value);

                if (ValueChanged != null)
                {
                    ValueChanged(value);
                }
            }
        }

        CurrentBillMonthlySummaryModel _selectedMonthSummary;


        public CurrentBillViewModel()
        {
            Title = "View Invoices";
			BillingDetail = new BillingDetailViewModel();
            BillingManager = Mvx.Resolve<IBillingManager>();
            UserAccountManager = Mvx.Resolve<IUserAccountManager>();
        }

        public async override void Start()
        {
            base.Start();

            try
            {
                IsBusy = true;
                FetchBillsStatus = LoadingStateType.Fetching;

                MyBillItem = await BillingManager.GetMyBillItemModelAsync();
                Source = MyBillItem?.Source;
                FriendlyName = MyBillItem?.Title;
                AccountNumber = MyBillItem?.BanNumber;
                BanNumber = MyBillItem?.BanNumber;
                
                UsageMonths = new List<UsageAnalysisModel>();
                for (int i = 6; i > 0; i--)
                {
                    UsageMonths.Add(new UsageAnalysisModel { BillMonth = DateTime.Now.AddMonths(-i) });
                }

                await Task.WhenAll(LoadAccountFinancialSummaryAsync());

                var loader = Mvx.Resolve<IMvxViewModelLoader>();

                IsMobileType = MyBillItem?.AccountType == AccountType.Mobile;

                var request = MvxViewModelRequest.GetDefaultRequest(typeof(CurrentBillOverviewViewModel));
                request.ParameterValues = new Dictionary<string, string>();
                request.ParameterValues.Add("billingDetail", JsonConvert.SerializeObject(BillingDetail));
                request.ParameterValues.Add("financialAccount", JsonConvert.SerializeObject(FinancialAccount));
                request.ParameterValues.Add("source", Source);
                request.ParameterValues.Add("fixedOrMobile", MyBillItem?.DomainIndicator.ToLower() == "f" ? "fixed" : "mobile");
                OverviewVM = loader.LoadViewModel(request, null) as CurrentBillOverviewViewModel;

                request = MvxViewModelRequest.GetDefaultRequest(typeof(CurrentBillUsageViewModel));
                request.ParameterValues = new Dictionary<string, string>();
                request.ParameterValues.Add("usageMonths", JsonConvert.SerializeObject(UsageMonths));
                request.ParameterValues.Add("source", Source);
                request.ParameterValues.Add("financialAccount", JsonConvert.SerializeObject(FinancialAccount));

                AccountDataLoaded?.Invoke(this, EventArgs.Empty);

                FetchBillsStatus = LoadingStateType.CompletedSuccess;
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
                FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
                FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
                FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            finally
            {
                IsBusy = false;
            }
        }

		List<GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel> ConsolidateDays(List<BillingUsageSummaryItemModel> billingUsageSummary, DateTime billMonth)
		{
			var beginMonth = new DateTime (billMonth.Year, billMonth.Month, 1);
			var lastMonth = new DateTime (billMonth.Year, billMonth.Month, DateTime.DaysInMonth(billMonth.Year, billMonth.Month));
			var returnList = new List<GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel> ();

			for (var date = beginMonth; date.Date <= lastMonth.Date; date = date.AddDays (1)) 
			{
				returnList.Add (new GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel () 
					{ 
						Cost = 0,
						UsageDateTime = date,
					});
			}

			if (billingUsageSummary == null)
				return returnList;

			var filteredList = billingUsageSummary.Where (x => x.ChargeAmount > 0 && x.EventType.ToUpperInvariant () == "VOICE").ToList ();
			if (!filteredList.IsNullOrEmpty()) {
				foreach (var usage in filteredList) {
					var item = returnList.FirstOrDefault (x => x.UsageDateTime.Date == usage.StartDate.Date);
					if (item != null)
						returnList.FirstOrDefault (x => x.UsageDateTime.Date == usage.StartDate.Date).Cost += usage.ChargeAmount;
				}
				foreach (var usage in returnList) {
					usage.Cost = Math.Floor (usage.Cost * 100) / 100;
				}
			}
			return returnList;
		}

		public async Task LoadAccountFinancialSummaryAsync()
        {
			try
			{
				var currentDate = DateTime.Now;
				var accountSummaryStartDate = currentDate.AddMonths(-6);
				var accountSummaryEndDate = currentDate.AddMonths(-1);

				var accountSummaryStartYearMonth = accountSummaryStartDate.Year + accountSummaryStartDate.Month.ToString("00");
				var accountSummaryEndYearMonth = accountSummaryEndDate.Year + accountSummaryEndDate.Month.ToString("00");

				var currentBillAccountSummary = await BillingManager.GetCurrentBillMonthlySummaryAsync(
                    BanNumber,
				    accountSummaryStartYearMonth, accountSummaryEndYearMonth,
					accountSummaryStartYearMonth, accountSummaryEndYearMonth, "CurrentBillViewModel").ConfigureAwait(false);

				FinancialAccount = currentBillAccountSummary?.FinancialAccount;
				FinancialAccountSummary = currentBillAccountSummary?.Invoices;
                EftReferenceNumber = FinancialAccount?.EftReference;
                SelectedMonthSummary = FinancialAccountSummary?.LastOrDefault() ?? new CurrentBillMonthlySummaryModel();

				if (SelectedMonthSummary.AccountSummaries == null || (SelectedMonthSummary.AccountSummaries.Count == 1 && SelectedMonthSummary.AccountSummaries[0].InvoiceNumber == null))
				{
					SelectedMonthSummary.Value = null;
                    SelectedMonthSummary.PaymentDueDate = null;
				}

				TotalAmountOutstanding = SelectedMonthSummary.Value;
				PaymentDueDate = SelectedMonthSummary.PaymentDueDate;
			}
			catch (NotConnectedException)
			{
                ShowNotConnectedModalPopup();
			}
			catch (NotLoggedInException)
			{
				LoginSessionExpiredCommand.Execute();
			}
			catch (WebServiceException ex)
			{
                ShowWebServiceErrorModalPopup(ex);
			}
			catch (Exception ex)
			{
                ShowGenericErrorModalPopup(ex);
			}
			finally
			{
				if (FinancialAccountSummary == null)
				{
					FinancialAccountSummary = new List<CurrentBillMonthlySummaryModel>();
					for (int i = 6; i > 0; i--)
					{
						FinancialAccountSummary.Add(new CurrentBillMonthlySummaryModel { ForDate = DateTime.Now.AddMonths(-i) });
					}
					SelectedMonthSummary = FinancialAccountSummary?.LastOrDefault() ?? new CurrentBillMonthlySummaryModel();
				}
                else if (FinancialAccountSummary.Count < 6)
				{
					for (int i = 6; i > 0; i--)
					{
                        if (FinancialAccountSummary.Count(x => x.ForDate.Month == DateTime.Now.AddMonths(-i).Month) == 0)
						{
							FinancialAccountSummary.Add(new CurrentBillMonthlySummaryModel { ForDate = DateTime.Now.AddMonths(-i) });
						}
					}
					FinancialAccountSummary.Sort((a, b) => a.ForDate.CompareTo(b.ForDate));
					SelectedMonthSummary = FinancialAccountSummary?.LastOrDefault() ?? new CurrentBillMonthlySummaryModel();
				}
			}
		}

        #region Commands
        IMvxCommand _showDispute;

        public IMvxCommand ShowDispute
        {
            get
            {
                return _showDispute ?? (_showDispute = new MvxCommand(() =>
                {
                    ShowViewModel<DisputeBillViewModel>(new { financialAccountStr = JsonConvert.SerializeObject(FinancialAccount) });
                }));
            }
        }

		IMvxCommand _showEmailBill;

		public IMvxCommand ShowEmailBill
		{
			get
			{
				return _showEmailBill ?? (_showEmailBill = new MvxCommand(() =>
				{
				    ShowViewModel<EmailBillViewModel>(new { selectedMonth = JsonConvert.SerializeObject(SelectedMonthSummary?.ForDate) });

                }));
			}
		}

        IMvxCommand _showEFT;
        public IMvxCommand ShowEFT
        {
            get
            {
                return _showEFT ?? (_showEFT = new MvxCommand(() =>
                                                                 {
                                                                     ShowViewModel<HowDoIPayViewModel>(new { eftReference = EftReferenceNumber});
                                                                 }));
            }
        }

		IMvxCommand _howDoIPayCommand;

		public IMvxCommand HowDoIPayCommand
		{
			get
			{
				return _howDoIPayCommand ?? (_howDoIPayCommand = new MvxCommand(() =>
				{
					ShowViewModel<HowDoIPayViewModel>(new { eftReference = EftReferenceNumber });
				}));
			}
		}

        IMvxCommand _itemSelected;

		public IMvxCommand ItemSelected
		{
			get
			{
				return _itemSelected ?? (_itemSelected = new MvxCommand<int>((item) =>
				{
                    if (!FinancialAccountSummary.IsNullOrEmpty() && item < FinancialAccountSummary.Count)
                    {
                        TotalAmountOutstanding = FinancialAccountSummary[item].Value;
                        PaymentDueDate = FinancialAccountSummary[item].PaymentDueDate;
                    }
				}));
			}
		}

        IMvxCommand _payNowCommand;

        public IMvxCommand PayNowCommand
        {
            get
            {
                return _payNowCommand ?? (_payNowCommand = new MvxCommand(() =>
                                                                 {
                                                                     if (FinancialAccount == null || MyBillItem == null)
                                                                         return;
                                                                     var request =  PaymentNavigation.CreatePayBillRequest(FinancialAccount.AccountNumber, Source, GetLineType(MyBillItem?.AccountType ?? AccountType.None),MyBillItem.Amount,false);
                                                                     string requestJson = JsonConvert.SerializeObject(request);

                                                                     ShowViewModel<PayBillViewModel>(
                                                                         new {paymentNav = requestJson, eftReference = EftReferenceNumber});
                                                                 }));
            }
        }

        private string GetLineType(AccountType type)
        {
            switch (type)
            {
                case AccountType.Mobile:
                    {
                        return "mobile";
                        
                    }
                case AccountType.FixedLine:
                    {
                        return "fixed";
                    }
                case AccountType.None:
                default:
                    {
                        return string.Empty;
                        
                    }
            }
        }
        #endregion
    }
}
