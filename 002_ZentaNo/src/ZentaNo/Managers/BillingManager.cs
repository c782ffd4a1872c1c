/*
 * Coordinates billing, usage and contact lookups by calling the billing and customer services and
 * reshaping their responses into models and view models for screens. Account-level calls first
 * load the user's associated accounts or services from UserAccountManager, filter them by account
 * or billing account number, then make one service call per match. Usage rows are folded into
 * per-month buckets, and financial summaries become a fixed six-month bill history. Contact
 * details and a selected bill item are kept in Akavache's LocalMachine cache under fixed keys, and
 * InvalidateMyBillItemAsync clears both, so data for a different contact is only fetched after
 * that call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using MvvmCross.Platform;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Services;
using Akavache;
using System.Reactive.Linq;
using System.Reactive;
using System.Runtime.CompilerServices;
using ZentaNo.ViewModels;

namespace ZentaNo.Managers
{
    /// <summary>
    /// Keeps no data of its own beyond the three injected dependencies; anything cached lives in
    /// BlobCache.LocalMachine under the "billing:" keys.
    /// </summary>
    public class BillingManager : BaseManager, IBillingManager
    {
        protected IBillingService BillingService { get; private set; }
        protected ICustomerService CustomerService { get; private set; }
        protected IUserAccountManager UserAccountManager { get; set; }

        public BillingManager(IBillingService billingService, ICustomerService customerService, IUserAccountManager userAccountManager)
        {
            BillingService = billingService;
            CustomerService = customerService;
            UserAccountManager = userAccountManager;
        }

        /// <summary>
        /// Collects one usage-history response per associated service whose AccountNumber equals
        /// accountId, in the order the services are listed; an empty list comes back when nothing
        /// matches.
        /// </summary>
        public async Task<List<GetBillingUsageHistoryDetailResponse>> GetBillingUsageHistoryDetailsForAccountAsync(string accountId, DateTime startDate, DateTime endDate, string viewName)
        {
            var associatedServices = await UserAccountManager.GetAssociatedServicesAsync(viewName, nameof(GetBillingUsageHistoryDetailsForAccountAsync));
            var resp = new List<GetBillingUsageHistoryDetailResponse>();
            // Only ServiceNumber is read from this projection below; the other projected fields
            // are carried but unused here.
            var services = associatedServices.Where(x => x.AccountNumber == accountId).ToList().Select(x => new { x.BanNumber, x.Source, x.FinancialAccountId, x.FriendlyName, x.ServiceNumber });

            try
            {
                // Services are fetched one after another, not in parallel; when one call throws,
                // the handlers below end the whole loop and resp keeps only the responses added
                // before that service.
                foreach (var service in services)
                {
                    var response = await GetBillingUsageHistoryDetailAsync(service.ServiceNumber, startDate, endDate, viewName);
                    resp.Add(response);
                }
            }
            catch (Exceptions.ExceptionWithPrirodexResponseCodes)
            {
                // ignore and continue
            }
            catch (Exception)
            {
                // ignore and continue
            }
            return resp;
        }

        public async Task<GetBillingUsageHistoryDetailResponse> GetBillingUsageHistoryDetailAsync(string serviceId, DateTime startDate, DateTime endDate, string viewName)
        {
            // The response is passed through CheckServiceResponse before it reaches the caller, as
            // in the other usage calls.
            var resp = await BillingService.GetBillingUsageHistoryDetailAsync(serviceId, startDate, endDate, viewName).ConfigureAwait(false);
            CheckServiceResponse(resp);
            return resp;
        }

        /// <summary>
        /// Turns a tabular service result into typed summary items: each row is a list of named
        /// columns, looked up by name without regard to case through ToUpper.
        /// </summary>
        public async Task<List<BillingUsageSummaryItemModel>> GetBillingUsageHistorySummaryAsync(int summaryType, DateTime billMonth, string accountNumber, string msisdn, string viewName)
        {
            var resp = await BillingService.GetBillingUsageHistorySummaryAsync(summaryType, billMonth, accountNumber, msisdn, viewName).ConfigureAwait(false);
            CheckServiceResponse(resp);

            var summaries = new List<BillingUsageSummaryItemModel>();

            // A null response, payload or row list yields an empty list rather than an exception.
            if (resp?.Payload?.ResultRow == null)
                return summaries;

            foreach (var item in resp.Payload.ResultRow)
            {
                // Every named column must be present in a row, because FirstOrDefault gives null
                // for a missing one and reading ColumnValue then throws. Numeric columns use "-"
                // to mean no value and become 0; otherwise int.Parse and DateTime.Parse use the
                // current culture, while CHARGE_AMT is parsed with the invariant culture, so
                // "12.50" reads as 12.5 everywhere.
                summaries.Add(new BillingUsageSummaryItemModel
                {
                    BillMonth = DateTime.Parse(item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "BILL_MONTH").ColumnValue),
                    ReportNumber = int.Parse(item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "REPORT_NO").ColumnValue),
                    BaNumber = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "BA_NO").ColumnValue,
                    CustomerId = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "CUSTOMER_ID").ColumnValue,
                    StartDate = DateTime.Parse(item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "START_DATE_TIME").ColumnValue),
                    Product = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "PRODUCT").ColumnValue,
                    OriginatingMsisdn = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "ORIGINATING_MSISDN").ColumnValue,
                    DestinationMsisdn = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "DESTINATION_MSISDN").ColumnValue,
                    CallDuration = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "CALL_DURATION").ColumnValue == "-" ? 0 : int.Parse(item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "CALL_DURATION").ColumnValue),
                    UsageMb = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "USAGE_MB").ColumnValue == "-" ? 0 : int.Parse(item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "USAGE_MB").ColumnValue),
                    EventType = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "EVENT_TYPE").ColumnValue,
                    Duration = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "DURATION").ColumnValue,
                    ChargeAmount = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "CHARGE_AMT").ColumnValue == "-" ? 0 : double.Parse(item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "CHARGE_AMT").ColumnValue, CultureInfo.InvariantCulture),
                    Total = item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "TOTAL").ColumnValue == "-" ? 0 : int.Parse(item.Column.FirstOrDefault(x => x.ColumnName?.ToUpper() == "TOTAL").ColumnValue)
                });
            }

            return summaries;
        }

        /// <summary>
        /// Fetches the same detail data as GetBillingUsageHistoryDetailAsync but folds it into
        /// voice, data and SMS monthly totals through Map.
        /// </summary>
        public async Task<UsageHistoryTypeViewModel> GetBillingUsageHistoryDetailMonthlyAsync(string serviceId, DateTime startDate, DateTime endDate, string viewName, [CallerMemberName]string callerName = "")
        {
            var resp = await BillingService.GetBillingUsageHistoryDetailAsync(serviceId, startDate, endDate, viewName).ConfigureAwait(false);
            CheckServiceResponse(resp);
            return Map(resp.Payload.BillingUsage);
        }

        public async Task<GetAccountOutstandingBalanceResponse> GetAccountOutstandingBalanceAsync(string serviceId, string source, string viewName)
        {
            return await BillingService.GetAccountOutstandingBalanceAsync(serviceId, source, viewName).ConfigureAwait(false);
        }

        public async Task<GetAccountFinancialSummaryResponse> GetAccountFinancialSummaryAsync(string accountNumber, string startDate, string endDate, string startPeriod, string endPeriod, string viewName)
        {
            return await BillingService.GetAccountFinancialSummaryAsync(accountNumber, startDate, endDate, startPeriod, endPeriod, viewName).ConfigureAwait(false);
        }

        /// <summary>
        /// Reshapes the account financial summary through Map into six monthly invoice entries.
        /// </summary>
        public async Task<CurrentBillHistory> GetCurrentBillMonthlySummaryAsync(string accountNumber, string startDate, string endDate, string startPeriod, string endPeriod, string viewName)
        {
            var resp = await BillingService.GetAccountFinancialSummaryAsync(accountNumber, startDate, endDate, startPeriod, endPeriod, viewName).ConfigureAwait(false);
            return Map(resp.Payload);
        }

        public async Task<bool> SendInvoiceOTPAsync(string email, string docId, string viewName)
        {
            var resp = await BillingService.SendInvoiceOTPAsync(email, docId, viewName).ConfigureAwait(false);

            // Success means ResultCode is exactly 0; any other code gives false.
            return resp.ResultCode == 0;
        }

        public async Task<bool> SendInvoicePDFAsync(string otp, string viewName)
        {
            var resp = await BillingService.SendInvoicePDFAsync(otp, viewName).ConfigureAwait(false);

            return resp.ResultCode == 0;
        }

        public async Task<MyBillingAccountResult> GetCustomerBillsAsync(string viewName)
        {
            // Builds one bill item per billing account, fetching the outstanding balances
            // concurrently.
            var associatedAccounts = await UserAccountManager.GetAssociatedAccountsAsync(viewName, nameof(GetCustomerBillsAsync));
            var associatedServices = await UserAccountManager.GetAssociatedServicesAsync(viewName, nameof(GetCustomerBillsAsync));
            var billItemTasks = new List<Task<MyBillItemViewModel>>();

            // Accounts are de-duplicated by BanNumber, keeping the first of each group, then
            // prepaid ("PR") accounts are dropped, as are accounts that are both DomainIndicator
            // "M" and BilledOnCMSS "Y". For example, an "M" account with BilledOnCMSS "N" is kept,
            // while an "M" account with "Y" is skipped.
            var filteredAccounts = associatedAccounts.GroupBy(x => x.BanNumber)
                                                                    .Select(x => x.FirstOrDefault())
                                                                    .ToList().Where(x => x.PayType != "PR" && (x.DomainIndicator != "M" || x.BilledOnCMSS != "Y")).ToList();

            try
            {
                foreach (var account in filteredAccounts)
                {
                    //get associated services for this account
                    var services = Mapper.Map<List<GetCustomerAssociatedServicesResponse.AssociatedServices>>(associatedServices.Where(x => x.BanNumber == account.BanNumber).ToList());
                    // Accounts with no linked services get no bill item at all.
                    if (services.Count > 0)
                    {
                        // Tasks are started here and not awaited one by one, so all balance
                        // requests run at the same time.
                        billItemTasks.Add(GetMyBillItemAsync(services, account, viewName));
                    }
                }

                // WhenAll throws if any task faulted, which sends control to the catch block; by
                // then every task has finished, so the successful ones still yield items.
                await Task.WhenAll(billItemTasks);

                //process and return billing items
                return ProcessBillItems(billItemTasks);
            }
            catch
            {
                //if error occurs just return current process data of completed tasks
                return ProcessBillItems(billItemTasks);
            }
        }

        #region Contact
        /// <summary>
        /// Joins street number and street name with a single space, for example "12" and "Main
        /// Road" give "12 Main Road"; returns null when the contact has no street address.
        /// </summary>
        public async Task<string> GetStreetAddressAsync(string crmContactId, int startIndex, int pageSize, string viewName)
        {
            // The caller name is passed explicitly so cache hits are logged under this method
            // rather than under GetCRMContactDetailsAsync.
            var response = await GetCRMContactDetailsAsync(crmContactId, startIndex, pageSize, viewName, nameof(GetStreetAddressAsync)).ConfigureAwait(false);

            if (response.Payload.Addresses.StreetAddress == null)
                return null;

            return response.Payload.Addresses.StreetAddress?.StreetNumber + " " + response.Payload.Addresses.StreetAddress?.StreetName;
        }

        public async Task<string> GetProfileTitleAsync(string crmContactId, int startIndex, int pageSize, string viewName)
        {
            var response = await GetCRMContactDetailsAsync(crmContactId, startIndex, pageSize, viewName, nameof(GetProfileTitleAsync)).ConfigureAwait(false);

            return response.Payload.PersonalDetails.Title;
        }

        /// <summary>
        /// Get CRM Contact Details with Akavache support NB: returns all the addresses of the customer
        /// </summary>
        /// <param name="crmContactId"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public async Task<GetCRMContactDetailsResponse> GetCRMContactDetailsAsync(string crmContactId, int startIndex, int pageSize, string viewName, [CallerMemberName]string callerName = "")
        {
            // Set only inside the fetch delegate, so it stays false when the cached object was
            // returned, and only then is the request logged as a cache hit.
            var isCleanRequest = false;
            // The cache key does not include crmContactId, startIndex or pageSize, so a cached
            // entry is returned for any contact until InvalidateMyBillItemAsync removes
            // "billing:address".
            var resp = await BlobCache.LocalMachine.GetOrFetchObject("billing:address", async () => {

                isCleanRequest = true;
                return await CustomerService.GetCRMContactDetailsAsync(crmContactId, startIndex, pageSize, viewName).ConfigureAwait(false);

            });
            if (!isCleanRequest)
                LoggerService.LogCacheRequest(viewName, callerName);

            return resp;
        }
        #endregion

        #region BalanceSpend
        public async Task<GetBalanceResponse.GetBalancePayload> GetBalanceAsync(string msisdn, string viewName)
        {
            var response = await BillingService.GetBalanceAsync(msisdn, viewName).ConfigureAwait(false);
            return response.Payload;
        }
        #endregion

        #region Billing accounts and invoices
        public async Task<GetCustomerBillingAccountInformationResponse> GetCustomerBillingAccountInformationAsync(string crmCustomerId, string source, string viewName)
        {
            return await BillingService.GetCustomerBillingAccountInformationAsync(crmCustomerId, source, viewName).ConfigureAwait(false);
        }

        public async Task<List<GetInvoiceResponse.Invoice>> GetInvoicesAsync(string baID, string viewName)
        {
            var resp = await BillingService.GetInvoicesAsync(baID, viewName).ConfigureAwait(false);
            return resp.Payload.Invoices;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Walks usage rows in time order and routes each by charge type, compared in lower case,
        /// into the voice, data or SMS bucket; rows of any other charge type are ignored.
        /// </summary>
        UsageHistoryTypeViewModel Map(GetBillingUsageHistoryDetailResponse.BillingUsageHistoryDetail response)
        {
            var model = new UsageHistoryTypeViewModel();
            foreach (var item in response.UsageHistoryDetails.OrderBy(x => x.UsageDateTime))
            {
                if (item.ChargeType.ToLower() == "voice")
                    UpdateUsage(model.Voice, item, UsageHistoryType.Voice);
                if (item.ChargeType.ToLower() == "gprs")
                    UpdateUsage(model.Data, item, UsageHistoryType.Data);
                if (item.ChargeType.ToLower() == "sms")
                    UpdateUsage(model.Sms, item, UsageHistoryType.SMS);
            }
            return model;
        }

        CurrentBillHistory Map(GetAccountFinancialSummaryPayload payload)
        {
            // Summaries are grouped by invoice number after sorting by bill month, so each group
            // holds the rows of one invoice.
            var GroupedAccounts = payload.FinancialAccount.AccountSummaries.OrderBy(x => x.BillMonth).GroupBy(x => x.InvoiceNumber).ToList();
            var currentBillHistory = new CurrentBillHistory
            {
                FinancialAccount = payload.FinancialAccount,
                AccountNumber = payload.FinancialAccount.AccountNumber,
                BaNumber = payload.FinancialAccount.BaNumber,
                Invoices = new List<CurrentBillMonthlySummaryModel>()
            };

            // Always produces exactly six entries, one for each of the six months before the
            // current month; the current month itself is never included.
            for (int offset = 1; offset < 7; offset++)
            {
                // MMyy
                DateTime source = DateTime.Today.AddMonths(-offset);
                int daysCount = DateTime.DaysInMonth(source.Year, source.Month);
                // The target is the last day of that month, for example the 29th for a February in
                // a leap year, and it becomes ForDate for months that have no invoice.
                var tagretMonth = new DateTime(source.Year, source.Month, daysCount);
                // A group matches only if every row in it falls in the target month and year by
                // "MMyy"; an invoice whose rows span two months matches neither month.
                var summary = GroupedAccounts.FirstOrDefault(x => x.All(y => y.BillMonth.ToString("MMyy") == tagretMonth.ToString("MMyy")))?.FirstOrDefault();
                if (summary != null)
                {
                    currentBillHistory.Invoices.Add(new ZentaNo.Models.CurrentBillMonthlySummaryModel
                    {
                        ForDate = summary.BillMonth,
                        PaymentDueDate = summary.PaymentDueDate,
                        Value = summary.TotalOutstandingAmt,
                        IsOutstanding = IsOutstanding(summary),
                        AccountSummaries = GroupedAccounts.FirstOrDefault(x => x.All(y => y.BillMonth.ToString("MMyy") == tagretMonth.ToString("MMyy")))?.ToList() ?? new List<Responses.AccountSummary>() { new Responses.AccountSummary() },
                    });
                }
                else
                {
                    // Months without an invoice get a zero-value placeholder that holds one empty
                    // AccountSummary, so views always see six entries that each have summaries.
                    currentBillHistory.Invoices.Add(new ZentaNo.Models.CurrentBillMonthlySummaryModel
                    {
                        ForDate = tagretMonth,
                        PaymentDueDate = tagretMonth,
                        Value = 0,
                        IsOutstanding = false,
                        AccountSummaries = new List<AccountSummary> { new AccountSummary() },
                    });
                }
            }
            // Entries were added newest first, so this sort leaves them oldest to newest.
            currentBillHistory.Invoices = currentBillHistory.Invoices.OrderBy(x => x.ForDate).ToList();
            return currentBillHistory;
        }

        /// <summary>
        /// Adds one usage row to the bucket for its month and year; because Map feeds rows in time
        /// order, a new month's MonthDate is its earliest row.
        /// </summary>
        void UpdateUsage(UsageHistoryDetailViewModel usageDetail, GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel usageItem, UsageHistoryType type)
        {
            var month = usageDetail.Months.FirstOrDefault(x => x.MonthDate.ToString("MMyy") == usageItem.UsageDateTime.ToString("MMyy"));
            if (month == null)
            {
                usageDetail.Months.Add(new UsageHistoryMonthViewModel
                {
                    MonthDate = usageItem.UsageDateTime,
                    UsageAmount = CalculateUsage(type, usageItem),
                    UnitOfMeasure = CalculateUnitOfMeasure(type)
                });
                return;
            }

            // Repeated rows in a month accumulate, for example two voice rows costing 1.5 and 2.0
            // give 3.5.
            month.UsageAmount += CalculateUsage(type, usageItem);
        }

        /// <summary>
        /// Builds the bill item for one account after fetching its outstanding balance.
        /// </summary>
        private async Task<MyBillItemViewModel> GetMyBillItemAsync(List<GetCustomerAssociatedServicesResponse.AssociatedServices> services, CustomerAssociatedAccountsModel account, string viewName)
        {
            // For the NGBSS source, compared after trimming and in upper case, the balance is
            // requested by CRM financial account ID; any other source uses the BAN number.
            var banOrCrmFaId = account.Source.Trim().ToUpper() == "NGBSS" ? account.CRMFinancialAccountID : account.BanNumber;
            GetAccountOutstandingBalanceResponse accountBalance = await BillingService.GetAccountOutstandingBalanceAsync(banOrCrmFaId, account.Source, viewName);

            MyBillItemViewModel item = new MyBillItemViewModel
            {
                AssociatedServiceList = services,
                AccountBalance = accountBalance.Payload,
                Title = account.FriendlyName,
                BanOrCrmFaId = banOrCrmFaId,
                Source = account.Source.Trim().ToUpper(),
                BanNumber = account.BanNumber,
                ContactId = account.CRMContactId,
                ServiceId = account.ServiceId,
                AccountType = MapToAccountType(account.DomainIndicator),
                DomainIndicator = account.DomainIndicator,
                Amount = accountBalance.Payload.BillAmount
            };

            return item;

        }

        /// <summary>
        /// Voice and Wifi report the row's Cost, while every other type reports its UsageAmount.
        /// </summary>
        private double CalculateUsage(UsageHistoryType type, GetBillingUsageHistoryDetailResponse.UsageHistoryDetailModel usageItem)
        {
            if (type == UsageHistoryType.Voice || type == UsageHistoryType.Wifi)
                return usageItem.Cost;

            return usageItem.UsageAmount;
        }

        private string CalculateUnitOfMeasure(UsageHistoryType type)
        {
            switch (type)
            {
                case UsageHistoryType.Data: return "MB";
                case UsageHistoryType.SMS: return "SMSs";
                case UsageHistoryType.Voice: return "Seconds";
                default: return "Unknown";
            }
        }

        private bool IsOutstanding(AccountSummary invoice)
        {
            return false;
        }

        /// <summary>
        /// Unknown or null indicators fall back to FixedLine, the same result as "F".
        /// </summary>
        private AccountType MapToAccountType(string source)
        {
            switch (source)
            {
                case "F":
                    return AccountType.FixedLine;
                case "M":
                    return AccountType.Mobile;
                case "B":
                    return AccountType.Business;
                default:
                    return AccountType.FixedLine;
            }
        }

        /// <summary>
        /// Keeps the items of tasks that ran to completion, in their original order; any faulted,
        /// cancelled or unfinished task sets HasErrors and logs a warning instead of adding an
        /// item.
        /// </summary>
        MyBillingAccountResult ProcessBillItems(List<Task<MyBillItemViewModel>> billTasks)
        {
            var result = new MyBillingAccountResult();
            var billingItemList = new List<MyBillItemViewModel>();
            foreach (var task in billTasks)
            {
                if (task.Status == TaskStatus.RanToCompletion)
                {
                    billingItemList.Add(task.Result);
                }
                else
                {
                    //show an error has occured
                    result.HasErrors = true;
                    // The null-conditional read handles tasks that are not faulted, such as
                    // cancelled ones, whose Exception is null.
                    Mvx.Warning("Error fetching GetAccountOutstandingBalanceAsync Ex:" + task.Exception?.Message);
                }
            }
            result.BillingItems = billingItemList;
            return result;
        }
        #endregion

        #region Container for biutility bill item data
        public async Task<MyBillItemViewModel> GetMyBillItemModelAsync()
        {
            
            // Reads the bill item stored by SetMyBillItemModelAsync under the shared
            // "billing:billingitem" key.
            return await Akavache.BlobCache.LocalMachine.GetObject<MyBillItemViewModel>("billing:billingitem");
        }

        public async Task SetMyBillItemModelAsync(MyBillItemViewModel myBillItemModel)
        {
            
            // Overwrites any bill item already stored under the same key, so only one item is kept
            // at a time.
            await Akavache.BlobCache.LocalMachine.InsertObject<MyBillItemViewModel>("billing:billingitem", myBillItemModel);
        }

        public async Task InvalidateMyBillItemAsync()
        {
            
            await Akavache.BlobCache.LocalMachine.Invalidate("billing:billingitem");
            // The contact cache is cleared here as well, so the next GetCRMContactDetailsAsync
            // call goes back to the customer service.
            await Akavache.BlobCache.LocalMachine.Invalidate("billing:address");
        }
        #endregion
    }
}
