/*
 * Shows the balances of one mobile plan, sorted by rank, with tooltip data for each balance, and
 * routes onward to the personal dashboard, login or command centre. Init records the login state
 * and the passed ProductDashboardNavigation, then LoadDetailAsync fills the plan fields: from that
 * navigation object when logged in, or from the stored MSISDN and a subscription lookup when not,
 * in which case it builds a fresh ProductDetail. Balances then come from BillingManager and are
 * wrapped in BalanceToolTip items. FetchBillsStatus and IsBusy report progress, and error popups
 * appear only while InForeGround is true.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Linq;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using ZentaNo.Exceptions;
using System.Net;
using ZentaNo.Requests;
using Balance = ZentaNo.Responses.GetBalanceResponse.Balance;

namespace ZentaNo.ViewModels
{
    public class MyBillProductWalletViewModel : BaseViewModel
    {
        #region -- Properties--

        public override string GoogleAnalyticsTitle {
            get {
                return "My Bill Product Wallet";
            }
        }
        /// <summary>
        /// Moves to Fetching at the start of LoadDetailAsync, then to CompletedSuccess after the
        /// tooltips are built, or to CompletedFailed in each catch.
        /// </summary>
        LoadingStateType fetchBillsStatus;

        /// <summary>
        /// Gets the status of the balance fetch.
        /// </summary>
        /// <value>The fetch balances status.</value>
        public LoadingStateType FetchBillsStatus
        {
            get { return fetchBillsStatus; }
            set { SetProperty(ref fetchBillsStatus, value); }
        }
        string productName;

        /// <summary>
        /// Gets the plan name.
        /// </summary>
        /// <value>The plan name.</value>
        public String ProductName
        {
            get { return productName; }
            set { SetProperty(ref productName, value); }
        }
        string friendlyName;

        /// <summary>
        /// Gets the account number.
        /// </summary>
        /// <value>The account number.</value>
        public String FriendlyName
        {
            get { return friendlyName; }
            set { SetProperty(ref friendlyName, value); }
        }
        string msisdn;

        /// <summary>
        /// Gets the plan number.
        /// </summary>
        /// <value>The plan number.</value>
        public String MSISDN
        {
            get { return msisdn; }
            set { SetProperty(ref msisdn, value); }
        }
        ObservableCollection<Balance> balances;

        /// <summary>
        /// Gets the balances.
        /// </summary>
        /// <value>The balances.</value>
        public ObservableCollection<Balance> Balances
        {
            get { return balances; }
            set { SetProperty(ref balances, value); }
        }
        ObservableCollection<BalanceToolTip> balanceToolTips;

        /// <summary>
        /// Gets the balance tool tips.
        /// </summary>
        /// <value>The balance tool tips.</value>
        public ObservableCollection<BalanceToolTip> BalanceToolTips
        {
            get { return balanceToolTips; }
            set { SetProperty(ref balanceToolTips, value); }
        }
        /// <summary>
        /// Passed into Init and replaced inside LoadDetailAsync when the user is not logged in; the
        /// command centre and dashboard commands send it as their navigation parameter.
        /// </summary>
        ProductDashboardNavigation productDetail;
        /// <summary>
        /// Gets the product detail.
        /// </summary>
        /// <value>The product detail.</value>
        public ProductDashboardNavigation ProductDetail
        {
            get { return productDetail; }
            set { SetProperty(ref productDetail, value); }
        }

        MvxCommand _commandCentreTopUpCommand;
        public IMvxCommand CommandCentreTopUpCommand
        {
            get
            {
                return _commandCentreTopUpCommand ?? (_commandCentreTopUpCommand = new MvxCommand(() => ShowViewModel<CommandCentreViewModel>(ProductDetail)));
            }
        }

        MvxCommand personalDashboardCommand;
        public IMvxCommand PersonalDashboardCommand
        {
            get
            {
                return personalDashboardCommand ?? (personalDashboardCommand = new MvxCommand(() => ShowViewModel<PersonalDashboardContainerViewModel>(ProductDetail)));
            }
        }

        MvxCommand loginCommand;
        public IMvxCommand LoginCommand
        {
            get
            {
                return loginCommand ?? (loginCommand = new MvxCommand(() => ShowViewModel<LoginViewModel>()));
            }
        }

        MvxCommand tryGoBackCommand;
        public IMvxCommand TryGoBackCommand
        {
            get
            {
                return tryGoBackCommand ?? (tryGoBackCommand = new MvxCommand(() =>
                {
                    // When GetIsFirstOpen() is true it opens MyBillAccountTotalViewModel instead
                    // of running GoBack.
                    if (SettingsManager.GetIsFirstOpen())
                    {
                        ShowViewModel<MyBillAccountTotalViewModel>();
                    }
                    else
                    {
                        GoBack.Execute();
                    }
                }));
            }
        }

        /// <summary>
        /// Gets whether user is logged in.
        /// </summary>
        /// <value>The logged in.</value>
        public bool IsLoggedIn { get; set; }

        /// <summary>
        /// Set from outside; LoadDetailAsync shows error popups or the session-expired flow only
        /// while this is true, but records the failed status either way.
        /// </summary>
        public bool InForeGround { get; set; }

        public string NextLabel
        {
            get
            {
                // Computed on each read from IsLoggedIn, which is set once in Init.
                if (IsLoggedIn)
                {
                    return "View detailed usage";
                }
                else
                {
                    return "View detailed bill";
                }
            }
        }

        MvxCommand nextButtonCommand;
        public IMvxCommand NextButtonCommand
        {
            get
            {
                return nextButtonCommand ?? (nextButtonCommand = new MvxCommand(NavigateForward));
            }
        }

        #endregion

        #region -- Private --
        void NavigateForward()
        {
            // Logged-in users go to the personal dashboard with ProductDetail; everyone else is
            // sent to login.
            if (IsLoggedIn) 
            {
                PersonalDashboardCommand.Execute();
            }
            else
            {
                LoginCommand.Execute();
            }
        }
        #endregion

        #region -- Public --

        /// <summary>
        /// Gets the billing manager.
        /// </summary>
        /// <value>The billing manager.</value>
        protected IBillingManager BillingManager { get; private set; }

        /// <summary>
        /// Gets the products manager.
        /// </summary>
        /// <value>The products manager.</value>
        protected IProductsManager ProductsManager { get; private set; }

        public MyBillProductWalletViewModel(IBillingManager billingManager, IProductsManager productsManager)
        {
            BillingManager = billingManager;
            ProductsManager = productsManager;
            Title = string.Empty;
        }

        /// <summary>
        /// async void, so the caller does not wait for the load; LoadDetailAsync catches every
        /// exception itself and clears IsBusy in its finally.
        /// </summary>
        public async void Init(ProductDashboardNavigation productDetail)
        {
            IsBusy = true;
            // Captured here for the label and forward navigation; LoadDetailAsync calls
            // Utilities.IsLoggedIn() again on its own to pick its branch.
            IsLoggedIn = ZentaNo.Helpers.Utilities.IsLoggedIn();
            ProductDetail = productDetail;
            await LoadDetailAsync();
        }

        private async Task LoadDetailAsync()
        {
            try
            {
                this.FetchBillsStatus = LoadingStateType.Fetching;
                // Logged-out path: the number comes from settings, and the plan name and friendly
                // name come from a subscription lookup.
                if (!Utilities.IsLoggedIn())
                {
                    MSISDN = SettingsManager.GetMSISDN();
                    var subscriptionDetailsResponse = await ProductsManager.GetSubscriptionDetailsAsync(MSISDN, "MyBillProductWalletViewModel"); 
                    ProductName = subscriptionDetailsResponse.Payload.ProductName;
                    FriendlyName = subscriptionDetailsResponse.Payload.Name;
                    // Describes a single mobile product opening on the top-up column, so the later
                    // commands have a ProductDetail even when none was passed in.
                    ProductDetail = new ProductDashboardNavigation()
                    {
                        PlanName = subscriptionDetailsResponse.Payload.ProductName,
                        PlanNumber = MSISDN,
                        FriendlyName = subscriptionDetailsResponse.Payload.Name,
                        ProductType = ProductType.Mobile,
                        MobileProductsCount = 1,
                        HomeProductsCount = 0,
                        Index = CommandCentreColumn.TopUp
                    };
                }
                else
                {
                    // The logged-in path reads the ProductDetail passed to Init; if that is null,
                    // the NullReferenceException reaches the general catch and the status becomes
                    // CompletedFailed.
                    ProductName = ProductDetail.PlanName;
                    FriendlyName = ProductDetail.FriendlyName;
                    MSISDN = ProductDetail.PlanNumber;
                }
                // Set only after the plan details load; if that step throws, the empty title from
                // the constructor stays.
                Title = "Accounts";
                var results = await BillingManager.GetBalanceAsync(MSISDN, "MyBillProductWalletViewModel");
                var orderedBalances = new ObservableCollection<Balance> (results.Balances);
                // Ascending by Rank; LINQ ordering is stable, so balances with equal rank keep the
                // service's order. For example, ranks 3, 1, 2 come out as 1, 2, 3.
                Balances = new ObservableCollection<Balance>((from balance
                                                              in orderedBalances
                                                              orderby balance.Rank
                                                              select balance));
                // One tooltip item per sorted balance, in the same order, each holding a
                // back-reference to this view model.
                BalanceToolTips = new ObservableCollection<BalanceToolTip>();
                foreach(var balance in Balances)
                {
                    var n = new BalanceToolTip(balance, this);
                    BalanceToolTips.Add(n);
                }
                this.FetchBillsStatus = LoadingStateType.CompletedSuccess;
            }
            catch (NotConnectedException)
            {

                // Each catch shows its popup only in the foreground but always marks the fetch
                // failed; WebException gets its own popup, ahead of the general case.
                if(this.InForeGround)
                        this.ShowNotConnectedModalPopup();
                this.FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            catch (NotLoggedInException)
            {
                if (this.InForeGround)
                        this.LoginSessionExpiredCommand.Execute();
                this.FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            catch (WebException)
            {
                if (this.InForeGround)
                    this.PrirodexNotReachableModalPopup();
                this.FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            catch (Exception ex)
            {
                if (this.InForeGround)
                    this.ShowGenericErrorModalPopup(ex);
                this.FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            finally
            {
                // Runs on every outcome and clears the busy flag set in Init.
                IsBusy = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// Display copy of one balance with a precomputed ShowToolTip flag; the values are copied once
    /// in the constructor, so later changes to the Balance are not picked up.
    /// </summary>
    public class BalanceToolTip
    {
        public String AccountType { get; set; }
        public String Description { get; set; }
        public Double BalanceAmount { get; set; }
        public DateTime? BalanceDate { get; set; }
        public Boolean ShowExpiry { get; set; }
        public Int32 Rank { get; set; }
        public String ToolTipTitle { get; set; }
        public String ToolTipValue { get; set; }
        public Boolean ShowToolTip { get; set; }
        public MyBillProductWalletViewModel currentViewModel { get; set; }


        public BalanceToolTip(Balance newBalance, MyBillProductWalletViewModel vm)
        {
            this.AccountType = newBalance.AccountType;
            this.BalanceAmount = newBalance.BalanceAmount;
            this.BalanceDate = newBalance.BalanceDate;
            this.currentViewModel = vm;
            this.Description = newBalance.Description;
            this.Rank = newBalance.Rank;
            this.ShowExpiry = newBalance.ShowExpiry;
            this.ToolTipTitle = newBalance.ToolTipTitle;
            this.ToolTipValue = newBalance.ToolTipValue;
            // ShowToolTip is true only when both the title and the value are non-empty; for
            // example, a title with an empty value gives false.
            if (String.IsNullOrEmpty(ToolTipTitle) || String.IsNullOrEmpty(ToolTipValue))
                this.ShowToolTip = false;
            else
                this.ShowToolTip = true;
            

        }
    }
}
