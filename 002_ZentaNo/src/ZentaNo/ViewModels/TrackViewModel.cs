/*
 * Builds the track screen's three summary rows (problem tracking, orders and appointments) for the
 * signed-in customer, optionally filtered by a reference-number prefix. Init or RefreshCommand
 * leads to LoadTrackInfoAsync, which may first resolve CustomerAccount and then calls
 * GetTrackingDataAsync. That method runs the three loaders concurrently and folds their results
 * into TrackingItems. Each loader swallows its own errors, returns an empty list and sets its
 * success flag only on success, so one failing source does not stop the others. Failed and the
 * partial-failure branch turn those flags into one error popup, and rows are passed to other
 * screens as JSON.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Enumerations;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ZentaNo.Models;
using System.Linq;
using ZentaNo.Responses;
using Newtonsoft.Json;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
    public class TrackViewModel : BaseViewModel
    {
        /// <summary>
        /// Prefix used to filter cases, orders and appointments; null or empty means no filtering.
        /// It is set by Init and LoadTrackInfoAsync, and RefreshCommand reuses it.
        /// </summary>
        private string _referenceNumber;
        public override string GoogleAnalyticsTitle { get { return "Track"; } }
        protected IUserAccountManager UserAccountManager { get; }
        protected IOrdersManager OrdersManager { get; private set; }
        protected IAppointmentManager AppointmentManager { get; }

        /// <summary>
        /// Account number passed to the orders request. It is filled from the profile only when
        /// SettingsManager.GetONNET() is false; otherwise it keeps its last value, which is empty
        /// after construction, reset or refresh.
        /// </summary>
        protected string CustomerAccount { get; set; }

        private ObservableCollection<TrackItemNavigation> _trackingItems;

        public ObservableCollection<TrackItemNavigation> TrackingItems
        {
            get => _trackingItems;
            set => SetProperty(ref _trackingItems, value);
        }

        public string ReferenceNumber => _referenceNumber;

        private LoadingStateType _fetchTrackStatus;

        public LoadingStateType FetchTrackStatus
        {
            get => _fetchTrackStatus;
            set => SetProperty(ref _fetchTrackStatus, value);
        }

        /// <summary>
        /// Gates every popup in this class, so a load that happens while the screen is not in the
        /// foreground fails silently apart from FetchTrackStatus.
        /// </summary>
        public bool InForeGround { get; set; }

        /// <summary>
        /// Success flags for the three sources, each set to true by its loader after the data
        /// arrives. They feed SuccessfullyRetreived on the matching summary row.
        /// </summary>
        private bool _casesLoaded = false;
        private bool _appointmentsLoaded = false;
        private bool _ordersLoaded = false;

        public TrackViewModel(IUserAccountManager userAccountManager, IOrdersManager ordersManager, IAppointmentManager appointmentManager)
        {
            UserAccountManager = userAccountManager;
            OrdersManager = ordersManager;
            AppointmentManager = appointmentManager;
            TrackingItems = new ObservableCollection<TrackItemNavigation>();
            CustomerAccount = "";
            Title = "Track";
        }

        /// <summary>
        /// With loadInfo false this only stores the reference number, leaving the caller to start
        /// loading later.
        /// </summary>
        public async Task Init(string referenceNumber, bool loadInfo = true)
        {
            _referenceNumber = referenceNumber;
            if (loadInfo)
            {
                await LoadTrackInfoAsync(_referenceNumber);
            }
        }

        /// <summary>
        /// Drives one full load and maps its outcome onto FetchTrackStatus and IsBusy. IsBusy is
        /// cleared in finally whatever happens.
        /// </summary>
        public async Task LoadTrackInfoAsync(string referenceNumber)
        {
            IsBusy = true;
            _referenceNumber = referenceNumber;
            try
            {
                FetchTrackStatus = LoadingStateType.Fetching;
                // The account must be resolved before GetTrackingDataAsync, because the orders
                // loader reads CustomerAccount when it starts.
                if (SettingsManager.GetONNET() == false)
                {
                    await LoadMultipleAccountsDetailsAsync();
                }

                await GetTrackingDataAsync();
                FetchTrackStatus = LoadingStateType.CompletedSuccess;
            }
            catch (NotConnectedException ex)
            {
                // Connection, web-service and generic failures all end in CompletedFailed. The
                // popup appears only when the screen is in the foreground.
                if (InForeGround)
                {
                    ShowNotConnectedModalPopup();
                }
                FetchTrackStatus = LoadingStateType.CompletedFailed;
            }
            catch (NotLoggedInException ex)
            {
                // In this branch FetchTrackStatus is not changed, so it stays at Fetching while
                // the session-expired command runs.
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException wex)
            {
                if (InForeGround)
                {
                    ShowWebServiceErrorModalPopup(wex);
                }
                
                FetchTrackStatus = LoadingStateType.CompletedFailed;
            }
            catch (Exception ex)
            {
                if (InForeGround)
                {
                    ShowGenericErrorModalPopup(ex);
                }
                FetchTrackStatus = LoadingStateType.CompletedFailed;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Clears the rows and the account but keeps the reference number and the success flags.
        /// </summary>
        public void ResetViewModel()
        {
            TrackingItems = new ObservableCollection<TrackItemNavigation>();
            CustomerAccount = "";
        }

        /// <summary>
        /// Fetches the profile's cases from the last year up to now, keeps those whose reference
        /// starts with _referenceNumber, and maps each to a problem-tracking detail item, newest
        /// first.
        /// </summary>
        public async Task<ObservableCollection<TrackItemDetailNavigation>> LoadCasesDetailItemsAsync()
        {
            var data = new ObservableCollection<TrackItemDetailNavigation>();
            var profile = await UserAccountManager.GetMyProfileAsync(nameof(TrackViewModel));
            // A missing profile or IdNumber gives an empty id, which is still sent to the cases
            // request.
            var id = profile?.IdNumber ?? "";
            var customerCases = new List<Models.CustomerCasesDetailModel.Case>();

            var casesResponse = await OrdersManager.GetCustomerCasesDetailFromIdAsync(id, nameof(TrackViewModel), DateTime.Now.AddYears(-1), DateTime.Now);

            // The cases filter uses the default StartsWith, which is case-sensitive. The
            // appointments filter below ignores case.
            if (string.IsNullOrEmpty(_referenceNumber))
            {
                customerCases.AddRange(casesResponse.Cases);
            }
            else
            {
                customerCases.AddRange(casesResponse.Cases.Where(x => x.CaseReference.StartsWith(_referenceNumber)));
            }

            foreach (var item in customerCases)
            {
                var t = new TrackItemDetailNavigation
                {
                    ActivityDate = item.CaseCreatedDate,
                    ReferenceNo = item.CaseReference,
                    Header = item.CaseTitle,
                    Status = item.Status,
                    Source = item.SourceSystem,
                    ContactId = item.CrmContactId,
                    StatusText = item.Status.ToString(),
                    Description = item.Type3,
                    TrackType = Enumerations.TrackingItemType.ProblemTrackingHistory
                };
                // Runs after the initializer, so it writes the case's friendly status onto the
                // Status object just assigned to the item.
                t.Status.FriendlyMessage = item.CaseFriendlyStatus;
                data.Add(t);
            }

            // Sorted by ActivityDate descending, e.g. cases dated the 3rd, 10th and 7th come out
            // 10th, 7th, 3rd.
            return new ObservableCollection<TrackItemDetailNavigation>(data.OrderByDescending(x => x.ActivityDate));
        }

        /// <summary>
        /// Fills CustomerAccount from the profile's IdNumber, falling back to an empty string when
        /// the profile or id is null.
        /// </summary>
        private async Task LoadMultipleAccountsDetailsAsync()
        {
            var profile = await UserAccountManager.GetMyProfileAsync(nameof(TrackViewModel));
            CustomerAccount = profile?.IdNumber ?? "";
        }

        /// <summary>
        /// Gathers all three sources, rebuilds TrackingItems and decides which follow-up UI to
        /// show: the no-results screen, an error popup or nothing.
        /// </summary>
        private async Task GetTrackingDataAsync()
        {
            try
            {
                IsBusy = true;
                bool allEmpty = true;

                // The three loaders are started before any await so their requests overlap.
                var allCasesAwaitable = GetCasesForAllAccountsAsync();
                var allOrdersAwaitable = GetOrdersForAllAccountsAsync();
                var allAppointmentsAwaitable = GetAppointmentsForAllAccountsAsync();

                // None of the loaders lets an exception out, so WhenAll completes normally.
                // Failures show up only as empty lists and unset flags.
                await Task.WhenAll(allCasesAwaitable, allOrdersAwaitable, allAppointmentsAwaitable);

                // Reading Result here does not block, because WhenAll has already completed every
                // task.
                var allCases = allCasesAwaitable.Result.ToList();
                var allOrders = allOrdersAwaitable.Result.ToList();
                var allAppointments = allAppointmentsAwaitable.Result.ToList();

                IsBusy = false;

                // A fresh collection replaces the old one, so bindings see one property change
                // instead of per-item updates.
                TrackingItems = new ObservableCollection<TrackItemNavigation>();

                // With no appointments the date is hidden and LastActivityDate is left unset,
                // because Max over an empty sequence would throw.
                if (allAppointments.Count == 0)
                {
                    TrackingItems.Add(new TrackItemNavigation
                    {
                        Title = "Appointments",
                        SubTitle = "Reschedule your appointment with a technician",
                        NegativeDescription = $"{allAppointments.Count} pending",
                        PositiveDescription = string.Empty,
                        HideDate = true,
                        ImageName = "ico_track_appointment.png",
                        SuccessfullyRetreived = _appointmentsLoaded,
                        ErrorMessageFriendlyName = "appointments",
                        DetailItems = new ObservableCollection<TrackItemDetailNavigation>(allAppointments)
                    });
                }
                else
                {
                    allEmpty = false;
                    TrackingItems.Add(new TrackItemNavigation
                    {
                        Title = "Appointments",
                        SubTitle = "Reschedule your appointment with a technician",
                        NegativeDescription = $"{allAppointments.Count} pending",
                        PositiveDescription = string.Empty,
                        LastActivityDate = allAppointments.Max(x => x.ActivityDate),
                        ImageName = "ico_track_appointment.png",
                        SuccessfullyRetreived = _appointmentsLoaded,
                        ErrorMessageFriendlyName = "appointments",
                        DetailItems = new ObservableCollection<TrackItemDetailNavigation>(allAppointments)
                    });
                }

                // Orders count as non-empty only if some wrapper holds at least one order. A
                // failed orders load gives no wrappers and leaves allEmpty unchanged.
                if (allOrders.SelectMany(x => x.TotalListOfOrders).Any())
                {
                    allEmpty = false;
                }

                // Inserted at index 0, ahead of appointments. The cases row is inserted at 0 after
                // this, giving the final order cases, orders, appointments.
                TrackingItems.Insert(0, new TrackItemNavigation
                {
                    Title = "Your Orders",
                    SubTitle = "Check the progress of your orders",
                    NegativeDescription = $"{allOrders.Select(x => x.TotalPendingOrders).Sum()} pending",
                    PositiveDescription = $"{allOrders.Select(x => x.TotalSolvedOrders).Sum()} solved",
                    HideDate = true,
                    ImageName = "ico_track_your_orders.png",
                    SuccessfullyRetreived = _ordersLoaded,
                    ErrorMessageFriendlyName = "orders",
                    DetailItems = new ObservableCollection<TrackItemDetailNavigation>(allOrders.SelectMany(x => x.TotalListOfOrders))
                });

                // The empty case mirrors appointments: the date is hidden because Max would throw
                // on no cases.
                if (allCases.Count == 0)
                {
                    TrackingItems.Insert(0, new TrackItemNavigation
                    {
                        Title = "Problem Tracking & History",
                        SubTitle = "Keep track of your logged issues",
                        NegativeDescription = $"{allCases.Count(x => !x.Status.IsPositive && !x.Status.IsUnknown)} pending",
                        PositiveDescription = $"{allCases.Count(x => x.Status.IsPositive && !x.Status.IsUnknown)} solved",
                        HideDate = true,
                        ImageName = "ico_track_problem_tracking.png",
                        SuccessfullyRetreived = _casesLoaded,
                        ErrorMessageFriendlyName = "faults",
                        DetailItems = new ObservableCollection<TrackItemDetailNavigation>(allCases)
                    });
                }
                else
                {
                    allEmpty = false;
                    TrackingItems.Insert(0, new TrackItemNavigation
                    {
                        Title = "Problem Tracking & History",
                        SubTitle = "Keep track of your logged issues",
                        NegativeDescription = $"{allCases.Count(x => !x.Status.IsPositive && !x.Status.IsUnknown)} pending",
                        PositiveDescription = $"{allCases.Count(x => x.Status.IsPositive && !x.Status.IsUnknown)} solved",
                        LastActivityDate = allCases.Max(x => x.ActivityDate),
                        ImageName = "ico_track_problem_tracking.png",
                        SuccessfullyRetreived = _casesLoaded,
                        ErrorMessageFriendlyName = "faults",
                        DetailItems = new ObservableCollection<TrackItemDetailNavigation>(allCases)
                    });
                }


                // Failed handles the case where every row failed, including its own popup, so the
                // messages below cover only partial failure.
                if (!Failed())
                {
                    // The no-results screen is used only when a reference number was searched and
                    // every source came back empty. It receives the rows serialized as JSON.
                    if (allEmpty && !string.IsNullOrEmpty(_referenceNumber))
                    {
                        ShowViewModel<TrackSearchNoResultsViewModel>(new { trackingItemsStr = JsonConvert.SerializeObject(TrackingItems) });
                    }
                    else
                    {
                        // Builds a sentence from the friendly names of the failed rows in display
                        // order. For example, with only orders failing it reads "Unable to
                        // retrieve your orders.".
                        int failedCount = TrackingItems.Count(x => x.SuccessfullyRetreived == false);
                        if (failedCount > 0)
                        {
                            string errorMsg = "";
                            
                            if (failedCount == 1)
                            {
                                errorMsg = $"Unable to retrieve your {TrackingItems.FirstOrDefault(x => x.SuccessfullyRetreived == false).ErrorMessageFriendlyName}.";
                            }
                            else if (failedCount == 2)
                            {
                                // Two failures are joined with "and", e.g. "Unable to retrieve
                                // your faults and appointments.".
                                errorMsg = $"Unable to retrieve your {TrackingItems.Where(x => x.SuccessfullyRetreived == false).ToList()[0].ErrorMessageFriendlyName} and {TrackingItems.Where(x => x.SuccessfullyRetreived == false).ToList()[1].ErrorMessageFriendlyName}.";
                            }
                            else if (failedCount >= 3)
                            {
                                errorMsg = $"Unable to retrieve your ";
                                var count = 1;
                                // Names are joined with commas, ", and " before the last one and a
                                // full stop after it.
                                foreach (var item in TrackingItems.Where(x => x.SuccessfullyRetreived == false))
                                {
                                    if (count == failedCount)
                                    {
                                        errorMsg += item.ErrorMessageFriendlyName + ".";
                                    } else if (count == failedCount - 1)
                                    {
                                        errorMsg += item.ErrorMessageFriendlyName + ", and ";
                                    }
                                    else
                                    {
                                        errorMsg += item.ErrorMessageFriendlyName + ", ";
                                    }                                    
                                    count++;
                                }
                            }

                            if (InForeGround)
                            {
                                ShowGenericErrorModalPopup(new FriendlyPrirodexException(errorMsg));
                            }
                        }
                    }
                }
            }
            catch (NotConnectedException nex)
            {
                if (InForeGround)
                {
                    ShowNotConnectedModalPopup();
                }
            }
            catch (NotLoggedInException ex)
            {
                LoginSessionExpiredCommand.Execute();
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns false when any row loaded. When every row failed it returns true, and with more
        /// than two rows it first shows a combined popup.
        /// </summary>
        bool Failed()
        {
            int failedCount = TrackingItems.Count(x => x.SuccessfullyRetreived == false);
            if (failedCount < TrackingItems.Count)
            {
                return false; // return false here since at least one SuccessfullyRetreived is true
            }

            // here we know that all items are not successfully retrieved
            if (failedCount > 2) // Only show message if more than 2 items failed to retrieve, otherwise skip because we prefer a blank track screen
            {
                string errorMsg = "";
                if (failedCount >= 3)
                {
                    // With the three rows all failed, the loop walks faults, orders, appointments.
                    // It appends "faults, ", then "orders, and " because count equals failedCount
                    // - 1, then "appointments.".
                    errorMsg = $"Unable to retrieve your ";
                    int count = 1;
                    foreach (var item in TrackingItems.Where(x => x.SuccessfullyRetreived == false))
                    {
                        if (count == failedCount)
                        {
                            errorMsg += item.ErrorMessageFriendlyName + ".";
                        }
                        else if (count == failedCount - 1)
                        {
                            errorMsg += item.ErrorMessageFriendlyName + ", and ";
                        }
                        else
                        {
                            errorMsg += item.ErrorMessageFriendlyName + ", ";
                        }
                        count++;
                    }
                }
                if (InForeGround)
                {
                    ShowGenericErrorModalPopup(new FriendlyPrirodexException(errorMsg));
                }
            }
            return true;

        }

        /// <summary>
        /// Wraps LoadCasesDetailItemsAsync so that no exception escapes. Every failure yields an
        /// empty list and leaves _casesLoaded untouched.
        /// </summary>
        async Task<List<TrackItemDetailNavigation>> GetCasesForAllAccountsAsync()
        {
            try
            {
                List<TrackItemDetailNavigation> totalListOfCases = new List<TrackItemDetailNavigation>();
                totalListOfCases.AddRange(await LoadCasesDetailItemsAsync());
                _casesLoaded = true;
                return totalListOfCases;
            }
            catch (NotConnectedException nex)
            {
                // Each loader shows its own not-connected popup, so a lost connection can raise
                // one per failing source. The caller's own catch also covers this type.
                if (InForeGround)
                {
                    ShowNotConnectedModalPopup();
                }

                return new List<TrackItemDetailNavigation>();
            }
            catch (NotLoggedInException ex)
            {

                LoginSessionExpiredCommand.Execute();
                return new List<TrackItemDetailNavigation>();
            }
            catch (Exception ngex)
            {
                return new List<TrackItemDetailNavigation>();
            }
        }

        /// <summary>
        /// Produces at most one wrapper built from the customer's orders and the reference number.
        /// A failure returns an empty list and leaves _ordersLoaded untouched.
        /// </summary>
        async Task<List<OrderWrapper>> GetOrdersForAllAccountsAsync()
        {
            try
            {
                List<OrderWrapper> totalListOfOrders = new List<OrderWrapper>();

                // Depends on CustomerAccount having been set earlier by LoadTrackInfoAsync.
                OrderWrapper wrapper = new OrderWrapper(await OrdersManager.GetCustomerOrdersDetailsAsync(CustomerAccount, nameof(TrackViewModel)), _referenceNumber);

                totalListOfOrders.Add(wrapper);
                _ordersLoaded = true;
                return totalListOfOrders;
            }
            catch (NotConnectedException nex)
            {
                if (InForeGround)
                {
                    ShowNotConnectedModalPopup();
                }

                return new List<OrderWrapper>();
            }
            catch (NotLoggedInException ex)
            {
                LoginSessionExpiredCommand.Execute();
                return new List<OrderWrapper>();
            }
            catch (Exception ngex)
            {
                return new List<OrderWrapper>();
            }
        }

        /// <summary>
        /// Fetches appointments for the customer's associated services. If there are no services,
        /// an empty list comes back without setting _appointmentsLoaded, so the row reports a
        /// retrieval failure.
        /// </summary>
        async Task<List<TrackItemDetailNavigation>> GetAppointmentsForAllAccountsAsync()
        {
            try
            {
                var services = await UserAccountManager.GetAssociatedServicesAsync(nameof(TrackViewModel), nameof(GetAppointmentsForAllAccountsAsync));
                // A null services list makes this comparison false, so null and empty take the
                // same path.
                if (services?.Count > 0)
                {
                    // Only services whose ProductTypeIndicator is "F", "FL" or "I" are queried,
                    // and duplicate service numbers are removed.
                    var appointments = await AppointmentManager.GetAppointmentsAsync(services.Where(c => c.ProductTypeIndicator == "F" || c.ProductTypeIndicator == "FL" || c.ProductTypeIndicator == "I").Select(c => c.ServiceNumber).Distinct().ToList(), nameof(TrackViewModel));

                    if (!string.IsNullOrEmpty(_referenceNumber))
                    {
                        // Ordinal, case-insensitive prefix match, so "ab" matches a reference
                        // starting "AB12".
                        appointments = appointments.Where(x => x.ReferenceNo.StartsWith(_referenceNumber, StringComparison.OrdinalIgnoreCase)).ToList();
                    }
                     _appointmentsLoaded = true;
                    return appointments;
                }
                return new List<TrackItemDetailNavigation>();
            }
            catch (NotConnectedException nex)
            {
                if (InForeGround)
                {
                    ShowNotConnectedModalPopup();
                }

                return new List<TrackItemDetailNavigation>();
            }
            catch (NotLoggedInException ex)
            {
                LoginSessionExpiredCommand.Execute();
                return new List<TrackItemDetailNavigation>();
            }
            catch (Exception ngex)
            {
                return new List<TrackItemDetailNavigation>();
            }
        }

        private MvxCommand<TrackItemNavigation> _showTrackItemCommand;

        /// <summary>
        /// Opens the detail screen for a tapped row, passing the whole row as JSON. Rows without
        /// detail items do nothing.
        /// </summary>
        public ICommand ShowTrackItemCommand
        {
            get
            {
                if (_showTrackItemCommand == null)
                {
                    // The command is created on first access and reused after that.
                    _showTrackItemCommand = new MvxCommand<TrackItemNavigation>((vm) =>
                    {
                        if (vm.DetailItems.Count > 0)
                        {
                            IsBusy = true;
                            ShowViewModel<TrackingItemViewModel>(new
                            {
                                trackingItem = JsonConvert.SerializeObject(vm)
                            });
                            IsBusy = false;
                        }
                    });
                }
                return _showTrackItemCommand;
            }
        }

        private IMvxAsyncCommand _refreshCommand;

        public IMvxAsyncCommand RefreshCommand
        {
            get
            {
                // Created once and reused, and it runs LoadTrackDataAsync on each execution.
                return _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(LoadTrackDataAsync));
            }
        }

        /// <summary>
        /// Clears the rows and the account before reloading with the stored reference number, so
        /// the orders request uses a freshly resolved account or none.
        /// </summary>
        async Task LoadTrackDataAsync()
        {
            TrackingItems = new ObservableCollection<TrackItemNavigation>();
            CustomerAccount = "";
            // ConfigureAwait(false) means any code after this await would not resume on the
            // captured UI context.
            await LoadTrackInfoAsync(ReferenceNumber).ConfigureAwait(false);
        }
    }
}
