/*
 * Loads and lists the account's past payments. Init sets the title and awaits
 * LoadPaymentHistoryAsync, which builds a month range from six months ago to last month. It
 * fetches the bill item and then the financial summary for that range. Dated entries that have an
 * invoice number become PaymentHistoryDetailsViewModel rows, ordered newest first. FetchDataStatus
 * tracks the fetch, NoInvoices is kept in step whenever the list is replaced, and commands open a
 * selected payment or the current bill.
 */
using MvvmCross.Core.ViewModels;
using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using Akavache;
using AutoMapper;
using System.Threading.Tasks;
using System.Reactive.Threading.Tasks;
using System.Reactive.Linq;
using ZentaNo.Exceptions;
using Xamarin.Auth;
using System.Net.Http;
using ZentaNo.Managers;
using ZentaNo.Responses;
using ZentaNo.Helpers;
using System.Linq;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
    public class PaymentHistoryViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Payment History | My Bill";
            }
        }

        protected IBillingManager BillingManager { get; }

        public PaymentHistoryViewModel(IBillingManager billingManager)
        {
            BillingManager = billingManager;
        }

        public async Task Init()
        {
            Title = "Payment History";

			await LoadPaymentHistoryAsync().ConfigureAwait(false);
        }

		public async Task LoadPaymentHistoryAsync()
		{
			try
			{
				IsBusy = true;

                FetchDataStatus = LoadingStateType.Fetching;

                // Both ends are formatted as the year followed by a two-digit month. If the
                // current month is March, fromDate lands in September of the previous year and
                // toDate in February of the current year. That gives a start of the previous year
                // plus "09" and an end of the current year plus "02". Only month and year are
                // used, so the day part of AddMonths has no effect.
                string startStr = "", endStr = "";
                var now = DateTime.Now;
                var fromDate = now.AddMonths(-6);
                var toDate = now.AddMonths(-1);
                var fromDateMonth = fromDate.Month;
                var toDateMonth = toDate.Month;
                var fromDateYear = fromDate.Year;
                var toDateYear = toDate.Year;

                startStr = fromDateYear.ToString() +
                           (fromDateMonth < 10 ? "0" : "") +
                           fromDateMonth.ToString();
                endStr = toDateYear.ToString() +
                           (toDateMonth < 10 ? "0" : "") +
                           toDateMonth.ToString();

                // The bill item is fetched first because its BanNumber selects the account, and
                // its IsMobileType later decides which account number each row shows.
                var myBillItem = await BillingManager.GetMyBillItemModelAsync();

				// The same start and end strings are passed for both range pairs.
				GetAccountFinancialSummaryResponse model = await BillingManager.GetAccountFinancialSummaryAsync(myBillItem.BanNumber,
				                                                                                                startStr, endStr,
				                                                                                                startStr, endStr,
                                                                                                                "PaymentHistoryViewModel").ConfigureAwait(false);
				
				var paymentHistoryActivities = new List<PaymentHistoryDetailsViewModel>();
                foreach (var item in model.Payload.FinancialAccount.AccountSummaries)
				{
					// Entries without a payment date are skipped. Of the rest, only those with a
					// non-empty invoice number are added, although an entry object is built for
					// each dated one.
					if (item.PaymentDate.HasValue)
					{
						// Mobile accounts show the BA number from the summary; all others show its
						// account number.
						var entry = new PaymentHistoryDetailsViewModel
						{
                            AccountNumber = myBillItem.IsMobileType ? model.Payload.FinancialAccount.BaNumber : model.Payload.FinancialAccount.AccountNumber,
							Amount = item.TotalPaymentAmt,
							InvoiceNumber = item.InvoiceNumber,
							PaymentDate = item.PaymentDate.Value,
							PaymentType = item.PaymentType
						};
						if (!(string.IsNullOrEmpty(item.InvoiceNumber)))
						{
							paymentHistoryActivities.Add(entry);
						}
					}
				}

				// Sorting by date descending puts the most recent payment first, and assigning
				// through the setter recomputes NoInvoices.
				PaymentHistoryInvoice = new ObservableCollection<PaymentHistoryDetailsViewModel>(paymentHistoryActivities.OrderByDescending(i => i.PaymentDate));

				FetchDataStatus = LoadingStateType.CompletedSuccess;
			}
			catch (NotConnectedException)
			{
                // Each failure other than an expired login replaces the list with an empty one,
                // which sets NoInvoices to true. It then shows the popup and marks the fetch as
                // failed.
                PaymentHistoryInvoice = new ObservableCollection<PaymentHistoryDetailsViewModel>();
				ShowNotConnectedModalPopup();
				FetchDataStatus = LoadingStateType.CompletedFailed;
			}
            catch (NotLoggedInException)
			{
                // An expired session only triggers the login command; the list and FetchDataStatus
                // are left as they were.
                LoginSessionExpiredCommand.Execute();
			}
			catch (WebServiceException ex)
			{
                PaymentHistoryInvoice = new ObservableCollection<PaymentHistoryDetailsViewModel>();
				ShowWebServiceErrorModalPopup(ex);
				FetchDataStatus = LoadingStateType.CompletedFailed;
			}
			catch (Exception ex)
			{
                PaymentHistoryInvoice = new ObservableCollection<PaymentHistoryDetailsViewModel>();
				ShowGenericErrorModalPopup(ex);
				FetchDataStatus = LoadingStateType.CompletedFailed;
			}
			finally
			{
				IsBusy = false;
			}
		}

		public string FriendlyNoInvoicesMessage
		{
			// A missing profile leaves the name empty through the null-conditional, so the message
			// reads "Hi , you don't have a payment history yet."
			get { return "Hi " + SettingsManager.GetProfile()?.FirstName + ", you don't have a payment history yet." +
                "\nPlease check once you have made a payment."; }
		}

        public string FriendlyNoInvoicesMessageTablet
        {
            // Same text as FriendlyNoInvoicesMessage, but with a space in place of the line break.
            get { return "Hi " + SettingsManager.GetProfile()?.FirstName + ", you don't have a payment history yet. Please check once you have made a payment."; } 
        }

		ObservableCollection<PaymentHistoryDetailsViewModel> _paymentHistoryInvoice = new ObservableCollection<PaymentHistoryDetailsViewModel>();
		public ObservableCollection<PaymentHistoryDetailsViewModel> PaymentHistoryInvoice
		{
			get { return _paymentHistoryInvoice; }
			set
			{
                // NoInvoices is computed before SetProperty, even when the same collection is
                // assigned again. The value must not be null, since its Count is read here.
                NoInvoices = value.Count <= 0;

                SetProperty(ref _paymentHistoryInvoice, value);
			}
		}

		ObservableCollection<PaymentHistoryDetailsViewModel> _paymentHistoryTopUp= new ObservableCollection<PaymentHistoryDetailsViewModel>();
		public ObservableCollection<PaymentHistoryDetailsViewModel> PaymentHistoryTopUp
		{
			get { return _paymentHistoryTopUp; }
			set { SetProperty(ref _paymentHistoryTopUp, value); }
		}


        bool _noInvoices;
        public bool NoInvoices
        {
            get { return _noInvoices; }
            set { SetProperty(ref _noInvoices, value); }
        }

        LoadingStateType _fetchDataStatus;
        public LoadingStateType FetchDataStatus
        {
            get { return _fetchDataStatus; }
            set { SetProperty(ref _fetchDataStatus, value); }
        }

        IMvxCommand _selectPaymentCommand;
        public IMvxCommand SelectPaymentCommand
        {
            get
            {
                // The tapped row's own view model is passed as the navigation parameter that opens
                // its details.
                return _selectPaymentCommand ?? (_selectPaymentCommand = new MvxCommand<PaymentHistoryDetailsViewModel>((vm) =>
                                                                         {
                                                                             ShowViewModel<PaymentHistoryDetailsViewModel>(vm);
                }));
            }
        }

        IMvxCommand _currentBillCommand;
        public IMvxCommand CurrentBillCommand
        {
            get
            {
                return _currentBillCommand ?? (_currentBillCommand = new MvxCommand(()
                                                                                    => ShowViewModel<CurrentBillViewModel>()));
            }
        }
    }
}
