/*
 * Backs the account overview screen: Init loads the current bill item from the billing manager and
 * copies its account number, name, amount and linked services into bindable properties. The pay,
 * EFT and how-to-pay commands each fetch a financial summary over a recent month range to get the
 * account's EFT reference before navigating, while the other commands open history, settings,
 * current bill or per-service wallet screens. FriendlyName can be edited; its setter raises
 * HasFriendlyNameChanged, which SaveFriendlyNameAsync checks before validating and sending the new
 * name. The pay, EFT, how-to-pay and wallet commands read SelectedBill, which only Init fills.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using System.Linq;
using ZentaNo.Exceptions;
using ZentaNo.Navigation;
using ZentaNo.Managers;
using MvvmValidation;
using static System.Linq.Expressions.Expression;
using ZentaNo.Enumerations;
using Newtonsoft.Json;
namespace ZentaNo.ViewModels
{

    public class MyBillAccountTotalViewModel : BaseValidationViewModel
    {
        /// <summary>
        /// Tracks Init's progress: Fetching when it starts and CompletedSuccess once every property
        /// is set.
        /// </summary>
        private LoadingStateType _fetchBillsStatus;

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Account Overview | My Bill";
            }
        }

        /// <summary>
        /// When true, Init leaves IsBusy set at its end, so whoever sets this flag decides when the
        /// busy indicator clears.
        /// </summary>
        private bool _isViewLoading;
        private ObservableCollection<MyBillItemViewModel> _detailItems;
        private bool _hasFriendlyNameChanged;
        private string _friendlyName;
        private string _dateFromBill;
        private double _amountoutstanding;
        private string _amountoutstandingString;
        private string _banNumber;
        private string _accountNumber;
        private bool _isMobileType;
        private string _eftAccountNum;
        private string _eftServiceRef;
        private string _eftInvoiceNum;
        private string _eftReferenceNum;

        #region BaseCommands

        private IMvxAsyncCommand _payNowCommand;
        private IMvxAsyncCommand _eftCommand;
        private IMvxAsyncCommand _howDoIPayCommand;
        private IMvxAsyncCommand _saveFriendlyNameCommand;
        private IMvxCommand _navigateToCurrentBillCommand,
                            _navigateToPaymentHistoryCommand,
                            _navigateToAccountSettingsCommand,
                            _navigateToWalletCommand;

        #endregion



        public LoadingStateType FetchBillsStatus
        {
            get { return _fetchBillsStatus; }
            set { SetProperty(ref _fetchBillsStatus, value); }
        }
        protected IBillingManager BillingManager { get; }

        protected IUserAccountManager UserAccountManager { get; }

        protected IProductsManager ProductsManager { get; }

        public MyBillAccountTotalViewModel(IBillingManager billingManager, IUserAccountManager userAccountManager, IProductsManager productsManager)
        {
            BillingManager = billingManager;
            UserAccountManager = userAccountManager;
            ProductsManager = productsManager;

            Title = "Account Overview";
        }

        public async Task Init()
        {
            IsBusy = true;
            FetchBillsStatus = LoadingStateType.Fetching;
            SelectedBill = await BillingManager.GetMyBillItemModelAsync();
            BanNumber = SelectedBill.BanNumber;
            AccountNumber = SelectedBill.BanOrCrmFaId;
            FriendlyName = SelectedBill.Title;
            // Shows the time Init ran, not a date taken from the bill, as day, full month name and
            // year.
            DateFromBill = "as of " + DateTime.Now.ToString("dd MMMM yyyy");
            AmountOutstanding = SelectedBill.Amount;
            // Uses the default double formatting of the current culture, with no currency symbol
            // or fixed number of decimals.
            AmountOutstandingString = SelectedBill.Amount.ToString();
            IsMobileType = SelectedBill.AccountType == AccountType.Mobile;

            // One row per linked service. Every row gets the account-wide CustomerAccountBalance
            // as its Amount, so all rows show the same figure, and its product type comes from
            // Resolve.
            DetailItems = new ObservableCollection<MyBillItemViewModel>(SelectedBill.AssociatedServiceList.Select(x =>
            {
                return new MyBillItemViewModel
                {
                    Amount = SelectedBill.AccountBalance.CustomerAccountBalance,
                    Title = x.FriendlyName,
                    BanOrCrmFaId = x.ServiceNumber,
                    PlanName = x.ProductName,
                    ProductType = Resolve(x.ProductTypeIndicator),
                    IsMobileType = IsMobileType
                };
            }).AsEnumerable());

            // Assigning FriendlyName above marks the name as changed, so the flag is reset after
            // loading; without this the loaded name would count as an unsaved edit.
            HasFriendlyNameChanged = false;
            if (!IsViewLoading)
                IsBusy = false;
            FetchBillsStatus = LoadingStateType.CompletedSuccess;
        }

        public bool IsViewLoading
        {
            get
            {
                return _isViewLoading;
            }
            set
            {
                SetProperty(ref _isViewLoading, value);
            }
        }

        public ObservableCollection<MyBillItemViewModel> DetailItems
        {
            get
            {
                return _detailItems;
            }

            set
            {
                SetProperty(ref _detailItems, value);
            }
        }

        /// <summary>
        /// Private and without change notification; holds the bill item loaded by Init for the
        /// commands to use.
        /// </summary>
        MyBillItemViewModel SelectedBill
        {
            get; set;
        }

        public bool HasFriendlyNameChanged
        {
            get
            {
                return _hasFriendlyNameChanged;
            }

            set
            {
                SetProperty(ref _hasFriendlyNameChanged, value);
            }
        }

        public string FriendlyName
        {
            get
            {
                return _friendlyName;
            }

            set
            {
                // Only an actual change marks the name as edited, so typing the same text again
                // does not make a save necessary.
                if (SetProperty(ref _friendlyName, value))
                {
                    this.SetError(() => FriendlyName, false);
                    HasFriendlyNameChanged = true;
                }
            }
        }

        public string DateFromBill
        {
            get => _dateFromBill;
            set => SetProperty(ref _dateFromBill, value);
        }

        public double AmountOutstanding
        {
            get => _amountoutstanding;
            set => SetProperty(ref _amountoutstanding, value);
        }

        public string AmountOutstandingString
        {
            get => _amountoutstandingString;
            set => SetProperty(ref _amountoutstandingString, value);
        }

        public string BanNumber
        {
            get => _banNumber;
            set => SetProperty(ref _banNumber, value);
        }

        public string AccountNumber
        {
            get { return _accountNumber; }
            set => SetProperty(ref _accountNumber, value);
        }

        public bool IsMobileType
        {
            get => _isMobileType;
            set => SetProperty(ref _isMobileType, value);
        }

        public string EFTAccountNum
        {
            get { return _eftAccountNum; }
            set { SetProperty(ref _eftAccountNum, value); }
        }

        public string EFTServiceRef
        {
            get { return _eftServiceRef; }
            set { SetProperty(ref _eftServiceRef, value); }
        }

        public string EFTInvoiceNum
        {
            get { return _eftInvoiceNum; }
            set { SetProperty(ref _eftInvoiceNum, value); }
        }

        public string EFTReferenceNum
        {
            get { return _eftReferenceNum; }
            set { SetProperty(ref _eftReferenceNum, value); }
        }

        #region Commands

        public IMvxAsyncCommand PayNowCommand
        {
            get
            {
                // Looks up the EFT reference, then always opens the pay screen. Every exception is
                // swallowed here, so a failed lookup passes an empty or null reference forward
                // instead of showing an error.
                return _payNowCommand ?? (_payNowCommand = new MvxAsyncCommand(async () =>
                {
                    IsBusy = true;
                    IsBusyAction = true;
                    string eftReference = "";

                    try
                    {
                        // The range runs from six months back to the previous month; e.g. in March
                        // it runs from September of the prior year to February.
                        DateTime date6MonthsAgo = DateTime.Now.AddMonths(-6);
                        DateTime previousMonth = DateTime.Now.AddMonths(-1);

                        // Builds year then two-digit month by hand: months below 10 get a leading
                        // zero, so September becomes the year followed by 09.
                        string billingMonthFrom = date6MonthsAgo.Year.ToString() + (date6MonthsAgo.Month < 10 ? "0" : "") + date6MonthsAgo.Month.ToString();
                        string billingMonthTo = previousMonth.Year.ToString() + (previousMonth.Month < 10 ? "0" : "") + previousMonth.Month.ToString();

                        // The same month range is passed for both pairs of range arguments.
                        var response = await BillingManager.GetAccountFinancialSummaryAsync(SelectedBill.BanNumber, billingMonthFrom, billingMonthTo, billingMonthFrom, billingMonthTo, nameof(MyBillAccountTotalViewModel));
                        // Null-conditional access tolerates a missing payload or account and
                        // leaves eftReference null.
                        eftReference = response?.Payload?.FinancialAccount?.EftReference;
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        IsBusy = false;
                        IsBusyAction = false;
                    }

                    // The pay request is serialized to JSON so it can travel as a navigation
                    // parameter. A DomainIndicator of f in either case selects fixed; any other
                    // value, including null, selects mobile.
                    var payBillRequestJson = JsonConvert.SerializeObject(PaymentNavigation.CreatePayBillRequest(AccountNumber, SelectedBill?.Source, SelectedBill?.DomainIndicator?.ToLower() == "f" ? "fixed" : "mobile", AmountOutstanding));
                    ShowViewModel<PayBillViewModel>(new { paymentNav = payBillRequestJson, eftReference });
                }));
            }
        }

        public IMvxAsyncCommand EFTCommand
        {
            get
            {
                // Unlike PayNowCommand, the EFT details screen opens only when the summary loads;
                // any exception, including a null payload or account, ends in a popup instead.
                return _eftCommand ?? (_eftCommand = new MvxAsyncCommand(async () =>
                {
                    IsBusy = true;
                    IsBusyAction = true;

                    try
                    {
                        DateTime date6MonthsAgo = DateTime.Now.AddMonths(-6);
                        DateTime previousMonth = DateTime.Now.AddMonths(-1);

                        string billingMonthFrom = date6MonthsAgo.Year.ToString() + (date6MonthsAgo.Month < 10 ? "0" : "") + date6MonthsAgo.Month.ToString();
                        string billingMonthTo = previousMonth.Year.ToString() + (previousMonth.Month < 10 ? "0" : "") + previousMonth.Month.ToString();
                        var response = await BillingManager.GetAccountFinancialSummaryAsync(SelectedBill.BanNumber, billingMonthFrom, billingMonthTo, billingMonthFrom, billingMonthTo, nameof(MyBillAccountTotalViewModel));
                        var eftReference = response.Payload.FinancialAccount.EftReference;
                        ShowViewModel<EFTDetailsViewModel>(new { eftReference });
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
                        IsBusy = false;
                        IsBusyAction = false;
                    }
                }));
            }
        }

        public IMvxAsyncCommand HowDoIPayCommand
        {
            get
            {
                return _howDoIPayCommand ?? (_howDoIPayCommand = new MvxAsyncCommand(async () =>
                {
                    IsBusy = true;
                    IsBusyAction = true;

                    try
                    {
                        DateTime date6MonthsAgo = DateTime.Now.AddMonths(-6);
                        // The upper bound is the current month, not the previous one as in the pay
                        // and EFT commands; e.g. in March the range is September of the prior year
                        // to March.
                        DateTime previousMonth = DateTime.Now;

                        string billingMonthFrom = date6MonthsAgo.Year.ToString() + (date6MonthsAgo.Month < 10 ? "0" : "") + date6MonthsAgo.Month.ToString();
                        string billingMonthTo = previousMonth.Year.ToString() + (previousMonth.Month < 10 ? "0" : "") + previousMonth.Month.ToString();
                        var response = await BillingManager.GetAccountFinancialSummaryAsync(SelectedBill.BanNumber, billingMonthFrom, billingMonthTo, billingMonthFrom, billingMonthTo, nameof(MyBillAccountTotalViewModel));
                        var eftReference = response.Payload.FinancialAccount.EftReference;
                        ShowViewModel<HowDoIPayViewModel>(new { eftReference });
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
                        IsBusy = false;
                        IsBusyAction = false;
                    }                   
                }));
            }
        }
        public IMvxAsyncCommand SaveFriendlyNameCommand
        {
            get
            {
                // The method group is passed directly, so running the command awaits the same task
                // SaveFriendlyNameAsync returns.
                return _saveFriendlyNameCommand ?? (_saveFriendlyNameCommand = new MvxAsyncCommand(SaveFriendlyNameAsync));
            }
        }

        public IMvxCommand NavigateToCurrentBillCommand
        {
            get
            {
                return _navigateToCurrentBillCommand ?? (_navigateToCurrentBillCommand = new MvxCommand(() =>
                {
                    ShowViewModel<CurrentBillViewModel>();

                }));
            }
        }

        public IMvxCommand NavigateToPaymentHistoryCommand
        {
            get
            {
                return _navigateToPaymentHistoryCommand ?? (_navigateToPaymentHistoryCommand = new MvxCommand(() =>
                {
                    ShowViewModel<PaymentHistoryViewModel>();

                }));
            }
        }

        public IMvxCommand NavigateToAccountSettingsCommand
        {
            get
            {
                return _navigateToAccountSettingsCommand ?? (_navigateToAccountSettingsCommand = new MvxCommand(() =>
                 {
                     ShowViewModel<AccountSettingsViewModel>();

                 }));
            }
        }

        public IMvxCommand NavigateToWalletCommand
        {
            get
            {
                // Typed with MyBillItemViewModel, so it expects the tapped service row as its
                // parameter, and it does nothing when the account is not mobile.
                return _navigateToWalletCommand ?? (_navigateToWalletCommand = new MvxCommand<MyBillItemViewModel>((billItem) =>
                {
                    if (IsMobileType == true)
                    {
                        // Counts run over all linked services on the bill, comparing the indicator
                        // in lower case; e.g. indicators M, m and F give a mobile count of 2 and a
                        // home count of 1, and an FL indicator counts toward neither.
                        ShowViewModel<MyBillProductWalletViewModel>(new ProductDashboardNavigation
                        {
                            PlanName = billItem.PlanName,
                            PlanNumber = billItem.BanOrCrmFaId,
                            FriendlyName = billItem.Title,
                            ProductType = billItem.ProductType,
                            MobileProductsCount = SelectedBill.AssociatedServiceList.Count(x => x.ProductTypeIndicator.ToLower().Equals("m")),
                            HomeProductsCount = SelectedBill.AssociatedServiceList.Count(x => x.ProductTypeIndicator.ToLower().Equals("f")),
                            BanNumber = BanNumber
                        });
                    }
                }));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Saves the edited name only when the setter has marked it changed and the required rule
        /// passes. The flag is cleared only after the update call returns, so a failure leaves it
        /// set and a later save tries again.
        /// </summary>
        public async Task SaveFriendlyNameAsync()
        {
            if (HasFriendlyNameChanged)
            {
                try
                {
                    if (Validate())
                    {
                        IsBusy = true;
                        IsBusyAction = true;

                        // The literal "banNumber" is sent together with the BAN, the new name and
                        // the caller tag.
                        await ProductsManager.UpdateAccountServiceFriendlyNameAsync("banNumber", BanNumber, FriendlyName, nameof(MyBillAccountTotalViewModel)).ConfigureAwait(false);

                        HasFriendlyNameChanged = false;
                    }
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
                    IsBusy = false;
                    IsBusyAction = false;
                }
            }
        }

        /// <summary>
        /// Matches the indicator exactly and case-sensitively: M, F and FL map to types, and
        /// anything else, including lower case or null, gives Unknown.
        /// </summary>
        protected ProductType Resolve(string source)
        {
            switch (source)
            {
                case "M": return ProductType.Mobile;
                case "F": return ProductType.FixedLine;
                case "FL": return ProductType.FixedLineLookALike;
            }

            return ProductType.Unknown;
        }

        #endregion

        #region Validation

        protected override void ConfigureValidation()
        {
            // The only rule is that FriendlyName is present; SaveFriendlyNameAsync applies it
            // through Validate before sending.
            Validator.AddRequiredRule(() => FriendlyName, "Plan name can't be empty");
        }

        #endregion
    }
}
