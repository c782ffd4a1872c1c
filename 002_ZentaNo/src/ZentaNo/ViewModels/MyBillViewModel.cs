/*
 * Loads the customer's billing accounts into Bills and tracks the load through IsBusy,
 * FetchBillsStatus and NoProducts. Start and RefreshCommand both run LoadCustomerAccountsAsync.
 * Every failure there is caught and mapped to a CompletedFailed status, and any user-facing popup
 * is gated on InForeGround. ShowItemCommand hands the tapped account to the billing manager before
 * opening its total view, and the analytics title switches on NoProducts.
 */
using System;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;
using System.Windows.Input;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using System.Net;
using ZentaNo.Models;
using ZentaNo.Exceptions;

namespace ZentaNo.ViewModels
{
    public class MyBillViewModel : BaseViewModel
    {
        private ObservableCollection<MyBillItemViewModel> _bills;        
        private LoadingStateType _fetchBillsStatus;
        private bool _noProducts;
        private MvxCommand<MyBillItemViewModel> _showItemCommand;
        private IMvxAsyncCommand _refreshCommand;

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return NoProducts ? "No Accounts | My Bill" : "List of Accounts | My Bill";
            }
        }

        protected IBillingManager BillingManager { get; private set; }

        public ObservableCollection<MyBillItemViewModel> Bills
        {
            get { return _bills; }
            set { SetProperty(ref _bills, value); }
        }

        /// <summary>
        /// Gates every popup and the session-expiry command in LoadCustomerAccountsAsync; when
        /// false, failures only change FetchBillsStatus.
        /// </summary>
        public bool InForeGround { get; set; }

        public MyBillViewModel(IBillingManager billingManager)
        {
            BillingManager = billingManager;
        }
        public async override void Start()
        {
            base.Start();
            Title = "Accounts";
            await LoadCustomerAccountsAsync();
        }

        public void ResetViewModel()
        {
            Bills = new ObservableCollection<MyBillItemViewModel>();
        }

        public LoadingStateType FetchBillsStatus
        {
            get { return _fetchBillsStatus; }
            set { SetProperty(ref _fetchBillsStatus, value); }
        }

        public string FriendlyNoProductsMessage
        {
            get 
            {
                var name = SettingsManager.GetProfile()?.FirstName;
                // A missing profile leaves name null, which string concatenation treats as empty,
                // giving "Hi , we see you don’t have any products yet."
                return "Hi " + name + ", we see you don’t have any products yet.";
            }
        }

        public async Task LoadCustomerAccountsAsync()
        {
            try
            {
                IsBusy = true;
                FetchBillsStatus = LoadingStateType.Fetching;
                // The invalidation is awaited before the fetch starts, so it happens even when the
                // fetch then fails.
                await BillingManager.InvalidateMyBillItemAsync();

                // ConfigureAwait(false) lets the rest of this method resume off the UI context,
                // and the popup below is posted through InvokeOnMainThread.
                var response = await BillingManager.GetCustomerBillsAsync(nameof(MyBillViewModel)).ConfigureAwait(false);
                Bills = new ObservableCollection<MyBillItemViewModel>(response.BillingItems);
                NoProducts = Bills.Count <= 0;

                FetchBillsStatus = LoadingStateType.CompletedSuccess;

                // On a partial failure the items that did load stay in Bills. The status flips
                // from CompletedSuccess to CompletedFailed only in the foreground; in the
                // background it stays CompletedSuccess.
                if (response.HasErrors && InForeGround)
                {
                    InvokeOnMainThread(() =>
                    {
                        ShowModalPopup("An error occurred", "Failed to fetch details for all of your accounts.");
                    });                    
                    FetchBillsStatus = LoadingStateType.CompletedFailed;
                }
            }
            catch (NotConnectedException)
            {
                if (InForeGround){
                    ShowNotConnectedModalPopup();
                }
                FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            catch (NotLoggedInException)
            {
                if (InForeGround){
                    LoginSessionExpiredCommand.Execute();
                }
                FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            catch (System.Net.WebException)
            {
                if (InForeGround)
                {
                     PrirodexNotReachableModalPopup();
                }
                FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            catch (Exception ex)
            {
                if (InForeGround){
                    ShowGenericErrorModalPopup(ex);
                }
                FetchBillsStatus = LoadingStateType.CompletedFailed;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public bool NoProducts
        {
            get
            {
                return _noProducts;
            }
            set
            {
                SetProperty(ref _noProducts, value);
            }
        }

        public ICommand ShowItemCommand
        {
            get
            {
                return _showItemCommand ?? (_showItemCommand = new MvxCommand<MyBillItemViewModel>(async vm =>
                    {
                        // Stores the chosen item first, so the account total screen is opened only
                        // after the manager has it.
                        await BillingManager.SetMyBillItemModelAsync(vm);
                        ShowViewModel<MyBillAccountTotalViewModel>();
                    }));
            }
        }

        public IMvxAsyncCommand RefreshCommand
        {
            get
            {
                // Reuses the load method as-is, so a refresh repeats the invalidate-then-fetch
                // sequence and its error handling.
                return _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(LoadCustomerAccountsAsync));
            }
        }
    }
}
