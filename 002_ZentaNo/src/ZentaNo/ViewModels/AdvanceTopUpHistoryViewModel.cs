/*
 * Loads the advance top-up (loan) history for one product plan over a date range the user enters.
 * Init stores the navigation product and sets the screen title. The view binds Startdate and
 * Enddate, then runs LoadHistoryCommand, which checks that both dates are present. It then sends
 * the stored product's plan number and the dates to the products manager and turns each returned
 * loan into an item view model shown through Details. Failures and empty results go to modal
 * popups, and IsBusy is set for the whole load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmValidation;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using ZentaNo.ViewModels;

namespace ZentaNo.ViewModels
{
    public class AdvanceTopUpHistoryViewModel : MyProductsBaseViewModel
    {
        
       

        #region declarations
        private string _startdate;
        private string _enddate;
        private ProductBaseNavigation _productDetail;
        private IMvxAsyncCommand _loadHistoryCommand;
        private BundleDropDownModel _onDateSelected;

       /// <summary>
       /// Starts as an empty collection, so the view has a list to bind to before any history is
       /// loaded.
       /// </summary>
       private ObservableCollection<AdvanceTopUpHistoryItemViewModel> _details = new ObservableCollection<AdvanceTopUpHistoryItemViewModel>();

        #endregion

        #region Properties
        public override string GoogleAnalyticsTitle
        {
            get { return "Emergency TopUp History | Top Up"; }
        }

        protected IProductsManager ProductsManager { get; }

     

       
        #endregion


        public AdvanceTopUpHistoryViewModel(IProductsManager productsManager)
        {
            ProductsManager = productsManager;
        }

        /// <summary>
        /// A null product leaves the title and stored product unchanged, so a later load would have
        /// no plan number to send.
        /// </summary>
        public async void Init(ProductBaseNavigation product)
        {
            if (product != null)
            {

                Title = product.ItemName;
                this._productDetail = product;
               

            }
        }

        public string Startdate
        {
            get { return _startdate; }
            set
            {
                // SetProperty returns true only when the value actually changes, so setting the
                // same date again does not call SetError.
                if (SetProperty(ref _startdate, value))
                    SetError(() => Startdate, false);
            }
        }
        public string Enddate
        {
            get { return _enddate; }
            set
            {
                if (SetProperty(ref _enddate, value))
                    SetError(() => Enddate, false);
            }
        }

        public IMvxAsyncCommand LoadHistoryCommand
        {
            // Created on first access and cached, so every binding gets the same command instance.
            get { return _loadHistoryCommand ?? (_loadHistoryCommand = new MvxAsyncCommand(LoadCheckHistory)); }
        }

        public BundleDropDownModel OnDateSelected
        {
            get { return _onDateSelected; }
            set { SetProperty(ref _onDateSelected, value); }
        }

        public ObservableCollection<AdvanceTopUpHistoryItemViewModel> Details
        {
            get { return _details; }
            set { SetProperty(ref _details , value); }
        }


        private async Task LoadCheckHistory()
        {
            IsBusy = true;
            try
            {
                // Validate applies the rules from ConfigureValidation; if either date is empty, no
                // request is made.
                if(Validate())
                { 

                    GetAdvanceHistoryResponse resp = await ProductsManager.GetAdvanceHistoryAsync(_productDetail.PlanNumber, Startdate, Enddate, nameof(AdvanceTopUpHistoryViewModel));

                   
                    // A ResultCode of 0 means success; any other code shows the response's
                    // ResultMessage instead.
                    if (resp != null &&  resp.ResultCode == 0)
                    {
                        if (resp?.Payload.loans != null)
                        {
                            List<AdvanceTopUpHistoryItemViewModel> m = new List<AdvanceTopUpHistoryItemViewModel>();
                            foreach (GetAdvanceHistoryResponse.loans cost in resp.Payload.loans)
                            {
                                m.Add(new AdvanceTopUpHistoryItemViewModel
                                {
                                    TransactionID = cost.LoanTransactionID,
                                    LoanDate = cost.loanTransactionDate.ToString("yyyy-MM-dd"),
                                    Amount = cost.InitialLoanAmount,
                                    Repayments = cost.PaidAmount,
                                    Balance = cost.remainingAmount

                                });
                                // Each pass rebuilds Details from the items mapped so far. After
                                // the loop it holds every loan in response order, with dates
                                // formatted like 2023-04-05.
                                Details = new ObservableCollection<AdvanceTopUpHistoryItemViewModel>(m);
                            }
                        }
                        else
                        {
                            BaseViewModel.ShowModalPopup("Failed" , "No advance history for the MSISDN");
                        }
                    }
                    else
                    {
                        BaseViewModel.ShowModalPopup("Failed",resp.ResultMessage.ToString());
                    }
                }


            }
            catch (NotConnectedException)
            {
                // The early returns in these handlers still pass through the finally block, so
                // IsBusy is cleared on every path.
                ShowNotConnectedModalPopup();
                return;
            }
            catch (NotLoggedInException)
            {
                // A "not logged in" error hands off to the shared session-expired command instead
                // of showing a popup.
                LoginSessionExpiredCommand.Execute();
                return;
            }
			catch (WebServiceException webEx)
			{
				ShowWebServiceErrorModalPopup(webEx);
				return;
			}
			catch (Exception)
			{
				// Any exception not caught above ends here and shows the date-range selection
				// message.
				BaseViewModel.ShowModalPopup("Selection notification", "Please ensure you do not exceed more than a 6 months period in your selection! ", true);
			}
			finally
			{
				IsBusy = false;
			}
		}


        /// <summary>
        /// Parses with the invariant culture and any number style, so "12.34" gives 1234 and text
        /// that cannot be parsed gives 0.
        /// </summary>
        private double ConvertToCents(string value)
        {
            double val;
            if (Double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out val))
            {
                return val * 100;
            }

            return 0;
        }

        /// <summary>
        /// These two required rules are what Validate checks before LoadCheckHistory sends a
        /// request.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => Startdate, "Start date required");
            Validator.AddRequiredRule(() => Enddate, "End date required");
        }

      
        /// <summary>
        /// Plain data holder with the same fields the history items are filled with.
        /// </summary>
        public class loansInfo
        {
            public string TransactionID { get; set; }
            public string LoanDate { get; set; }
            public double Amount { get; set; }
            public double Repayments { get; set; }
            public double Balance { get; set; }
        }


    }
}
