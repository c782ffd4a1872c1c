/*
 * Lists the user's fault items and routes a selected one into the issue flow. LoadFaultsAsync runs
 * from Start and from RefreshCommand; it fills Fault, sets NoProducts and moves FetchFaultsStatus
 * from fetching to success or failure, showing popups only while InForeGround is true. Selecting
 * an item runs CheckNumberAsync, which checks service entitlement for the item's SupplierId,
 * gathers known degradations and open fault cases into ListItems, then opens either the
 * existing-issues screen or the contact form. The fields resp and ListItems carry state from the
 * try block into the finally block that does the navigation.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Responses;
using Xamarin.Auth;
using ClosePresentationHint = ZentaNo.Helpers.ClosePresentationHint;

namespace ZentaNo.ViewModels
{
    public class LogAFaultViewModel : BaseViewModel
    {
        /// <summary>
        /// Rebuilt at the start of each CheckNumberAsync call so items from an earlier selection
        /// never carry over.
        /// </summary>
        private ObservableCollection<LogAnIssueExistingIssuesItemViewModel> ListItems;
        private ObservableCollection<LogAFaultItemViewModel> _fault; 
        /// <summary>
        /// Kept as a field because the finally block of CheckNumberAsync reads the entitlement
        /// status and description from it.
        /// </summary>
        private GetServiceEntitlementResponse resp;
        private bool _noProducts = false;
        private LoadingStateType _fetchFaultsStatus;
        private MvxCommand<LogAFaultItemViewModel> _showItemCommand;
        private IMvxAsyncCommand _refreshCommand;


        public override string GoogleAnalyticsTitle
        {
            get { return "Log A Fault"; }
        }

        protected IIssueManager IssueManager { get; private set; }

        protected IOrdersManager OrdersManager { get; }

        
        public ObservableCollection<LogAFaultItemViewModel> Fault
        {
            get { return _fault; }
            set { SetProperty(ref _fault, value); }
        }

        public bool NoProducts
        {
            get { return _noProducts; }
            set { SetProperty(ref _noProducts, value); }
        }

        /// <summary>
        /// Set from outside; when false, load failures only change FetchFaultsStatus and show no
        /// popup or login redirect.
        /// </summary>
        public bool InForeGround { get; set; }

        public string FriendlyNoProductsMessage
        {
            get
            {
                // If GetProfile returns null, the ?. yields null, which concatenation treats as
                // empty, giving "Hi , we see...".
                return "Hi " + SettingsManager.GetProfile()?.FirstName + ", we see you don’t have any products yet.";
            }
        }


        public LogAFaultViewModel(IIssueManager issueManager, IOrdersManager ordersManager)
        {
            IssueManager = issueManager;
            OrdersManager = ordersManager;
        }


        public override async void Start()
        {
            base.Start();

            Title = "Log A Fault";

            await LoadFaultsAsync();
        }

        /// <summary>
        /// Replaces Fault with a new empty collection; NoProducts and FetchFaultsStatus keep their
        /// current values.
        /// </summary>
        public void ResetViewModel()
        {
            Fault = new ObservableCollection<LogAFaultItemViewModel>();
        }

        public LoadingStateType FetchFaultsStatus
        {
            get { return _fetchFaultsStatus; }
            set { SetProperty (ref _fetchFaultsStatus, value); }
        }

        public async Task LoadFaultsAsync()
        {
            try
            {
                IsBusy = true;
                FetchFaultsStatus = LoadingStateType.Fetching;

                // ConfigureAwait(false) lets the rest of the method resume off the calling thread;
                // the partial-error popup below is marshalled explicitly with InvokeOnMainThread.
                var LogAFaultAccountResult = await IssueManager.GetFaultsAsync(nameof(LogAFaultViewModel)).ConfigureAwait(false);

                Fault = new ObservableCollection<LogAFaultItemViewModel>(LogAFaultAccountResult.LogAFaultItems);

                // An empty result sets NoProducts to true; any item sets it back to false.
                if (Fault.Count > 0)
                {
                    NoProducts = false;
                }
                else
                {
                    NoProducts = true;
                }
                
                FetchFaultsStatus = LoadingStateType.CompletedSuccess;
                
                // Items already placed in Fault stay there even when HasErrors is set; the status
                // is changed to CompletedFailed only while the view is in the foreground.
                if (LogAFaultAccountResult.HasErrors)
                {
                    if (InForeGround)
                    {
                        InvokeOnMainThread(() => { ShowModalPopup("An error occurred", "Failed to fetch details for all of your accounts."); });

                        FetchFaultsStatus = LoadingStateType.CompletedFailed;
                    }
                }
            }
            catch (NotConnectedException)
            {
                if (InForeGround)
                    ShowNotConnectedModalPopup();

                  FetchFaultsStatus= LoadingStateType.CompletedFailed;
            }
            catch (NotLoggedInException)
            {
                if (InForeGround)
                    LoginSessionExpiredCommand.Execute();

                FetchFaultsStatus = LoadingStateType.CompletedFailed;

            }
            catch (System.Net.WebException)
            {
                if (InForeGround)
                     PrirodexNotReachableModalPopup();

                FetchFaultsStatus = LoadingStateType.CompletedFailed;
            }
			catch (Exception ex)
			{
				if (InForeGround)
					ShowGenericErrorModalPopup(ex);

				FetchFaultsStatus = LoadingStateType.CompletedFailed;
			}
			finally
            {
                // Runs on every path so the busy indicator is cleared even after a failure.
                IsBusy = false;
            }
        }

        public ICommand ShowItemCommand
        {
            get
            {
                if (_showItemCommand == null)
                    _showItemCommand = new MvxCommand<LogAFaultItemViewModel>(async (vm) =>
                    {
                        await CheckNumberAsync(vm);
                    });

                return _showItemCommand;
            }
        }

        private async Task CheckNumberAsync(LogAFaultItemViewModel vm)
        {
            IsBusy = true; 
            string _supplierID = vm.SupplierId;
           
            // Becomes true only when entitlement passed and at least one source reported data; the
            // finally block navigates only when it is true.
            bool noError = false;
            
            //// Create the list item to add to depend on what returns back
            ListItems = new ObservableCollection<LogAnIssueExistingIssuesItemViewModel>();

            try
            {
                resp = await IssueManager.GetServiceEntitlementAsync("Service ID", _supplierID, nameof(LogAFaultViewModel));

                // The status comparison ignores case, so NotEntitled and notentitled both take the
                // fail-modal branch.
                if (resp.payload.serviceEntitlement.entitlementSummary.EntitlementStatus.ToLower() != "notentitled")
                {
                    var degradationResponse = await IssueManager.GetServiceDegradationStatusAsync("Service ID", _supplierID, nameof(LogAFaultViewModel));

                    // Any non-null degradation record list counts as data, even if the mapping
                    // yields no items; with no matching cases after that, the contact form opens.
                    if (!(degradationResponse?.payload?.serviceDegradationStatus?.degradationDetail?.DegradationDetailRecord == null))
                    {
                        noError = true;
                        ListItems = Mapper.Map <ObservableCollection<LogAnIssueExistingIssuesItemViewModel>>(degradationResponse.payload.serviceDegradationStatus.degradationDetail.DegradationDetailRecord);
                    }

                    // Cases are requested for the twelve months up to now, in local time.
                    var casesResponse = await OrdersManager.GetCustomerCasesDetailFromMsisdnAsync(_supplierID, nameof(LogAFaultViewModel), DateTime.Now.AddYears(-1), DateTime.Now);

                    if (casesResponse?.Cases.Count > 0)
                    {

                        noError = true;
                        // && binds tighter than ||, so a case passes when CaseInd is non-empty and
                        // equals fault ignoring case, or SourceSystem is cph, and in both cases
                        // its status is Logged or InProgress. Example: CaseInd null, SourceSystem
                        // CPH and status InProgress passes; CaseInd Fault with any other status is
                        // dropped.
                        foreach (CustomerCasesDetailModel.Case Case in casesResponse.Cases.Where(x => (!string.IsNullOrEmpty(x.CaseInd) && x.CaseInd.ToLower() == "fault" || x.SourceSystem.ToLower() == "cph") && (x.Status == TrackingItemStatus.Logged || x.Status == TrackingItemStatus.InProgress)))
                        {
                            ListItems.Add(new LogAnIssueExistingIssuesItemViewModel
                            {
                                Symptom = Case.Type3Description,
                                Reference = Case.CaseReference,
                                Status = Case.Status.FriendlyMessage,
                                Date = Case.CaseCreatedDate
                            });
                        }
                    }
                }
                else
                {
                    // noError stays false here, so the finally block only clears IsBusy.
                    ShowViewModel<LogAnIssueFailModalViewModel>();
                }
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
                return;
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
                return;
            }
			catch (WebServiceException webEx)
			{
				ShowWebServiceErrorModalPopup(webEx);
                return;
            }
            catch (Exception ex)
            {
                // Cleared so the finally block does not navigate after a generic failure.
                noError = false;
                ShowGenericErrorModalPopup(ex);
                return;
            }
            finally
            {
                // Also runs after the catch blocks return. When data was found, a non-empty
                // ListItems is sent to the existing-issues screen as a JSON string, and an empty
                // one leads to the contact form with blank symptom, reference and date. When
                // entitlement passed but neither source had data, no screen opens.
                if (noError)
                {
                    IsBusy = false;
                    if (ListItems.Count > 0)
                    {
                        ShowViewModel<LogAnIssueExistingIssuesViewModel>(new
                        {
                            listItems = JsonConvert.SerializeObject(ListItems),
                            number = _supplierID,
                            serviceEntitled = resp.payload.serviceEntitlement.entitlementSummary.EntitlementStatus,
                            serviceDescription = resp.payload.serviceEntitlement.entitlementSummary.ServiceDescription
                        });
                    }
                    else
                    {
                        ShowViewModel<LogAnIssueContactFormViewModel>(new
                        {
                            phoneNumber = _supplierID,
                            serviceEntitled = resp.payload.serviceEntitlement.entitlementSummary.EntitlementStatus,
                            serviceDescription = resp.payload.serviceEntitlement.entitlementSummary.ServiceDescription,
                            symptom = "",
                            reference = "",
                            date = ""
                        });
                    }
                }
                else
                {
                    IsBusy = false;
                }
            }
        }

        public IMvxAsyncCommand RefreshCommand
        {
            // Reuses LoadFaultsAsync, so a refresh follows the same status and popup rules as the
            // first load.
            get { return _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(LoadFaultsAsync)); }
        }
    }

   
}
