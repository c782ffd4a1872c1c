/*
 * Backs a tracking search screen: the user picks an identity document type, enters its number and
 * can add a reference, and the search command looks up cases and orders through the orders
 * manager. Without a reference, cases from the past year and the customer's orders are fetched in
 * parallel. They are summarised into two tracking groups that go to a results or no-results screen
 * as JSON. With a reference, the first matching case, or failing that a single returned order,
 * opens directly in the detail screen. The fetch helpers record success in flags that the
 * summaries and the failure check read, so GetTrackingDataAsync must run before those are used.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using static ZentaNo.Responses.GetCustomerOrdersDetailResponse;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace ZentaNo.ViewModels
{
    public class TrackSearchViewModel
        : BaseValidationViewModel
    {
        /// <summary>
        /// Set by GetTrackingDataAsync only in the reference-number path; either being true makes
        /// the search open the detail screen for _foundItem instead of a results list.
        /// </summary>
        bool _foundCase;
        bool _foundOrder;
        /// <summary>
        /// Set to true only when the matching fetch completes; copied into each group's
        /// SuccessfullyRetreived, which Failed reads.
        /// </summary>
        bool _casesLoaded;
        bool _ordersLoaded;

        /// <summary>
        /// The first matching case, or the single returned order, picked during a reference search
        /// and serialised for the detail screen.
        /// </summary>
        TrackItemDetailNavigation _foundItem;

        #region Specific Fields


        string _idPassportNumber;
        DropDownItem _selectedIdType;
        string _referenceNumber;

        #endregion

        #region Properties

        #region Title Properties

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Filter Search | Track";
            }
        }

        #endregion

        protected IUserAccountManager UserAccountManager { get; }

        protected IOrdersManager OrdersManager { get; private set; }

        protected IAppointmentManager AppointmentManager { get; }

        public ObservableCollection<TrackItemNavigation> TrackingItems { get; set; }

        public TrackSearchViewModel(
            IUserAccountManager userAccountManager,
            IOrdersManager ordersManager,
            IAppointmentManager appointmentManager)
        {
            Title = "Track";

            UserAccountManager = userAccountManager;
            OrdersManager = ordersManager;
            AppointmentManager = appointmentManager;

            TrackingItems = new ObservableCollection<TrackItemNavigation>();
        }

        public async void Init()
        {
            // Suppressing validation while the default type is set keeps the SelectedIdType
            // setter, which revalidates IdPassportNumber, from flagging the still-empty number
            // before the user types anything.
            using (Validator.SuppressValidation())
            {
                SelectedIdType = IdTypes.First();
            }
        }

        #region Specific Properties

        #region Common Properties

        public string IdPassportNumber
        {
            get { return _idPassportNumber; }
            set
            {
                if (SetProperty(ref _idPassportNumber, value))
                {
                    SetError(() => IdPassportNumber, false);
                }
            }
        }

        /// <summary>
        /// Read from Utilities on every access, not cached.
        /// </summary>
        public bool LoggedIn => Utilities.IsLoggedIn();

        #endregion

        #region Id Type

        /// <summary>
        /// Builds a new list of three options on every read; the first, tagged "SA ID", is the
        /// default chosen by Init and the tag ConfigureValidation checks for.
        /// </summary>
        public List<DropDownItem> IdTypes
        {
            get
            {
                var idTypeList = new List<DropDownItem>();

                idTypeList.Add(new DropDownItem { Id = 1, Title = "South African ID Number", Tag = "SA ID" });
                idTypeList.Add(new DropDownItem { Id = 2, Title = "Passport Number", Tag = "Passport" });
                idTypeList.Add(new DropDownItem { Id = 3, Title = "Refugee Number", Tag = "Refugee" });

                return idTypeList;
            }
        }

        public DropDownItem SelectedIdType
        {
            get { return _selectedIdType; }
            set
            {
                // Changing the type revalidates the number because the SA ID check applies only to
                // the "SA ID" tag; e.g. a passport number that failed as an SA ID becomes valid
                // after switching to Passport.
                if (SetProperty(ref _selectedIdType, value))
                {
                    Validate(() => IdPassportNumber);
                }
            }
        }

        #endregion

        #region Reference Number

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { SetProperty(ref _referenceNumber, value); }
        }

        #endregion

        #region Close Command
        /// <summary>
        /// Commands are created on first read and cached, so bindings always get the same instance.
        /// </summary>
        IMvxCommand _closeCommand;
        public IMvxCommand CloseCommand
        {
            get
            {
                return _closeCommand ??
                    (_closeCommand = new MvxCommand(() => Close(this)));
            }
        }
        #endregion

        #region Submit Command

        IMvxAsyncCommand _searchCommand;

        public IMvxAsyncCommand SearchCommand
        {
            get
            {
                return _searchCommand ??
                    (_searchCommand = new MvxAsyncCommand(async () =>
                                                   {
                                                       // Nothing is fetched unless every configured rule
                                                       // passes; TrackingItems is replaced so groups from a
                                                       // previous search are not reused.
                                                       if (Validate())
                                                       {
                                                           TrackingItems = new ObservableCollection<TrackItemNavigation>();

                                                           try
                                                           {
                                                               // IsBusy is cleared again in finally so an exception
                                                               // from the fetch still ends the busy state.
                                                               IsBusy = true;
                                                               await GetTrackingDataAsync();
                                                               IsBusy = false;

                                                                // Counts detail rows across all groups; e.g. 3
                                                                // orders and 2 cases give 5. A reference search adds
                                                                // no groups, so this stays 0.
                                                                long totalItems = 0;
                                                                foreach(var item in TrackingItems)
                                                                {
                                                                    totalItems += item.DetailItems.Count;
                                                                }


                                                               // When neither flag is set and Failed reports that
                                                               // not every group failed, totalItems picks the
                                                               // no-results or results screen, both given
                                                               // TrackingItems as JSON; a reference search with no
                                                               // match reaches the no-results screen because the
                                                               // list is empty.
                                                               if(_foundCase || _foundOrder)
                                                               {
                                                                    var parameters = new Dictionary<string, string>();
                                                                    parameters.Add("trackingItemDetailViewModelString", JsonConvert.SerializeObject(_foundItem));

                                                                    ShowViewModel<TrackingItemDetailViewModel>(parameters);

                                                               }
                                                               else if(!Failed())
                                                               {
                                                                    //If true --> Show No results screen
                                                                    if (totalItems == 0)
                                                                       ShowViewModel<TrackSearchNoResultsViewModel>(new { trackingItemsStr = JsonConvert.SerializeObject(TrackingItems) });
                                                                    else
                                                                        ShowViewModel<TrackSearchResultsViewModel>(new { trackingItemsStr = JsonConvert.SerializeObject(TrackingItems) });
                                                               }
                                                           }
                                                           catch (NotConnectedException ex)
                                                           {
                                                               // A NotConnectedException here comes from the orders
                                                               // fetch, which rethrows it; the cases fetch handles
                                                               // its own.
                                                               ShowNotConnectedModalPopup();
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
                                                   }));
            }
        }

        /// <summary>
        /// Returns true only when every group failed to load, which stops navigation; a mix of
        /// successes and failures, or an empty TrackingItems as after a reference search, returns
        /// false.
        /// </summary>
        bool Failed()
        {

            int numberOfFails = TrackingItems.Count(x => !x.SuccessfullyRetreived);

            if(numberOfFails < TrackingItems.Count || numberOfFails == 0)
                return false;

            // A full search has two groups, cases inserted ahead of orders, so both failing gives
            // "Unable to retrieve your faults and orders."
            if (numberOfFails >= 2)
            {
                string failedMessage = "";

                if(numberOfFails == 1)
                {
                    failedMessage = "Unable to retrieve your " + TrackingItems.Where(x => !x.SuccessfullyRetreived).FirstOrDefault().ErrorMessageFriendlyName + ".";
                }
                else if(numberOfFails == 2)
                {
                    failedMessage = "Unable to retrieve your " + TrackingItems.Where(x => !x.SuccessfullyRetreived).ToList()[0].ErrorMessageFriendlyName + " and " + TrackingItems.Where(x => !x.SuccessfullyRetreived).ToList()[1].ErrorMessageFriendlyName + ".";
                }
                else if(numberOfFails >= 3)
                {
                    // Three or more names are joined as a list with a final ", and "; e.g. a, b, c
                    // gives "a, b, and c."
                    failedMessage = "Unable to retrieve your ";

                    int itemNumber = 1;
                    foreach (var item in TrackingItems.Where(x => !x.SuccessfullyRetreived))
                    {
                        if (itemNumber == numberOfFails)
                            failedMessage = failedMessage + item.ErrorMessageFriendlyName + ".";
                        else if (itemNumber == numberOfFails - 1)
                            failedMessage = failedMessage + item.ErrorMessageFriendlyName + ", and ";
                        else
                            failedMessage = failedMessage + item.ErrorMessageFriendlyName + ", ";

                        itemNumber++;
                    }
                }

                ShowGenericErrorModalPopup(new FriendlyPrirodexException(failedMessage));
            }

            return true;
        }

        #endregion

        #region Log An Issue Command

        IMvxCommand _logAnIssueCommand;
        public IMvxCommand LogAnIssueCommand
        {
            get
            {
                return _logAnIssueCommand ??
                    (_logAnIssueCommand = new MvxCommand(() =>
                    {
                        ShowViewModel<LogAFaultViewModel>();
                    }));
            }
        }

        #endregion

        #endregion

        #endregion

        #region Methods

        #region Base implementations

        #region Validation

        /// <summary>
        /// Two rules on the same field: the number must be present, and when the selected tag is
        /// "SA ID" it must also pass SAIDValidator; other types only need a value.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => IdPassportNumber, "Help us find you on our systems");

            Validator.AddRule(() => IdPassportNumber, () => SelectedIdType.Tag == "SA ID" ? RuleResult.Assert(SAIDValidator.IsValid(IdPassportNumber), "Invalid ID Number") : RuleResult.Valid());
        }

        #endregion

        #endregion

        #region Specific Methods

        #region Common Methods

        /// <summary>
        /// Fetches cases created between one year ago and now, maps each into a detail row typed as
        /// problem tracking, then filters by reference. Errors are handled here rather than thrown:
        /// no connection shows a popup, an expired login runs the expired-session command, and
        /// anything else is ignored, leaving _casesLoaded unset and returning the rows added so
        /// far.
        /// </summary>
        async Task<List<TrackItemDetailNavigation>> GetCasesForAllAccountsAsync()
        {
            List<TrackItemDetailNavigation> totalListOfCases = new List<TrackItemDetailNavigation>();

            try
            {

                var result = await OrdersManager.GetCustomerCasesDetailFromIdAsync(IdPassportNumber, 
                                                                                    "TrackSearchViewModel", 
                                                                                    DateTime.Now.AddYears(-1),
                                                                                    DateTime.Now);
                
                foreach (var aCase in result.Cases)
                {
                    var item = (new TrackItemDetailNavigation
                    {
                        ActivityDate = aCase.CaseCreatedDate,
                        ReferenceNo = aCase.CaseReference,
                        Header = aCase.CaseTitle,
                        Status = aCase.Status,
                        StatusText = aCase.Status.ToString(),
                        Description = aCase.Type3,
                        Source = aCase.SourceSystem,
                        ContactId = aCase.CrmContactId,
                        TrackType = TrackingItemType.ProblemTrackingHistory
                    });

                    // The case's friendly status text is stored on the row's Status object
                    // alongside the status itself.
                    item.Status.FriendlyMessage = aCase.CaseFriendlyStatus;

                    totalListOfCases.Add(item);
                }

                // An empty reference keeps every case; otherwise this is a prefix match ignoring
                // case, e.g. "ab" keeps "AB123" but drops "XAB1".
                if (!string.IsNullOrEmpty(ReferenceNumber))
                    totalListOfCases = totalListOfCases.Where(x => x.ReferenceNo.StartsWith(ReferenceNumber, StringComparison.CurrentCultureIgnoreCase)).ToList();

                _casesLoaded = true;
            }
            catch (NotConnectedException ex)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException ex)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (Exception ex)
            {
            }

            return totalListOfCases;
        }

        #endregion

        #region Cases Methods

        /// <summary>
        /// Unlike the cases fetch, a lost connection is rethrown to the search command; other
        /// failures return a wrapper built from null and leave _ordersLoaded unchanged, and an
        /// expired login also runs the expired-session command.
        /// </summary>
        async Task<OrderWrapper> GetOrdersForAllAccountsAsync()
        {
            try
            {
                CustomerOrderPayload customerOrderPayload = await OrdersManager.GetCustomerOrdersDetailsAsync(IdPassportNumber, "TrackSearchViewModel");

                _ordersLoaded = true;

                return new OrderWrapper(customerOrderPayload, ReferenceNumber);

            }
            catch (NotConnectedException ex)
            {
                throw;
            }
            catch (NotLoggedInException ex)
            {
                LoginSessionExpiredCommand.Execute();

                return new OrderWrapper(null, "");
            }
            catch(Exception ex)
            {
                return new OrderWrapper(null, "");
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Resets the found flags, then takes one of two paths depending on whether a reference
        /// number was entered; only the path without one fills TrackingItems.
        /// </summary>
        async Task GetTrackingDataAsync()
        {
            var listOfCases = new List<TrackItemDetailNavigation>();
            OrderWrapper orders = null;

            _foundCase = false;
            _foundOrder = false;

            // -- Is it is a reference number?
            if (ReferenceNumber.IsNullOrEmpty())
            {
                // Get cases
                var getCases = GetCasesForAllAccountsAsync();

                // get orders
                var getOrders = GetOrdersForAllAccountsAsync();

                // Both fetches run concurrently; reading Result after WhenAll completes does not
                // block, and a NotConnectedException from the orders fetch surfaces here.
                await Task.WhenAll(getCases, getOrders);

                listOfCases = getCases.Result;
                orders = getOrders.Result;
            }
            else
            {
                listOfCases = await GetCasesForAllAccountsAsync();

                // A case match wins; orders are only queried when no case reference starts with
                // the entered value, and an order counts as found only when exactly one comes
                // back.
                if (!listOfCases.IsNullOrEmpty())
                {
                    _foundCase = true;
                    _foundItem = listOfCases.FirstOrDefault();
                }
                else
                {
                    orders = await GetOrdersForAllAccountsAsync();

                    // Check to see if we are an order
                    if (orders != null && orders.TotalListOfOrders != null && orders.TotalListOfOrders.Count == 1)
                    {
                        _foundOrder = true;
                        _foundItem = orders.TotalListOfOrders.FirstOrDefault();
                    }
                }

                // Returning here leaves TrackingItems empty, which the search command relies on to
                // show no results when nothing matched.
                return;
            }

            // Orders are inserted first and cases afterwards at index 0, so the final order is
            // cases then orders. The ?? 0 defaults show zero counts when no wrapper is available.
            TrackingItems.Insert(0, new TrackItemNavigation
            {
                Title = "Your Orders",
                SubTitle = "Check the progress of your orders",
                NegativeDescription = $"{orders?.TotalPendingOrders ?? 0} pending",
                PositiveDescription = $"{orders?.TotalSolvedOrders ?? 0} solved",
                HideDate = true,
                ImageName = "ico_track_your_orders.png",
                SuccessfullyRetreived = _ordersLoaded,
                ErrorMessageFriendlyName = "orders",
                DetailItems = new ObservableCollection<TrackItemDetailNavigation>(orders?.TotalListOfOrders.OrderByDescending(x => x.ActivityDate))
            });

            // An empty case list gets a separate group with zero counts and a hidden date, since
            // Max over no cases would throw.
            if(listOfCases.Count == 0)
            {
                TrackingItems.Insert(0, new TrackItemNavigation
                {
                    Title = "Problem Tracking & History",
                    SubTitle = "Keep track of your logged issues",
                    NegativeDescription = $"{0} pending",
                    PositiveDescription = $"{0} solved",
                    HideDate = true,
                    ImageName = "ico_track_problem_tracking.png",
                    SuccessfullyRetreived = _casesLoaded,
                    ErrorMessageFriendlyName = "faults",
                    DetailItems = new ObservableCollection<TrackItemDetailNavigation>(listOfCases.OrderByDescending(x => x.ActivityDate)),
                });
            }
            else
            {
                // Pending counts cases whose status is not positive and solved those that are;
                // e.g. 3 cases with one positive show "2 pending" and "1 solved". LastActivityDate
                // is the newest case date, and rows are listed newest first.
                TrackingItems.Insert(0, new TrackItemNavigation
                {
                    Title = "Problem Tracking & History",
                    SubTitle = "Keep track of your logged issues",
                    NegativeDescription = $"{listOfCases.Count(x => !x.Status.IsPositive)} pending",
                    PositiveDescription = $"{listOfCases.Count(x => x.Status.IsPositive)} solved",
                    LastActivityDate = listOfCases.Max(x => x.ActivityDate),
                    ImageName = "ico_track_problem_tracking.png",
                    SuccessfullyRetreived = _casesLoaded,
                    ErrorMessageFriendlyName = "faults",
                    DetailItems = new ObservableCollection<TrackItemDetailNavigation>(listOfCases.OrderByDescending(x => x.ActivityDate)),
                });
            }
        }

        #endregion

    }
}
