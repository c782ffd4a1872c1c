/*
 * Drives the line-test step of logging a fault. Init receives the number and the earlier answers,
 * Start loads the available tests from IssueManager into TestItems, and InitiateCommand runs them
 * one after another. Each run creates a test request, waits, then polls for results and copies
 * them into the matching row on the main thread. State moves from InActive to Running to Completed
 * and drives the title, description and AllCompleted bindings. ContinueCommand passes the number
 * and the stored Init values on to the contact form.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Helpers;
using ZentaNo.Enumerations;
using ZentaNo.ViewModels;
using ZentaNo.Exceptions;
using System.Collections.ObjectModel;

namespace ZentaNo.ViewModels
{
    public class LogAnIssueTestsViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return "Advanced Line Tests | Log a Fault"; }
        }

        /// <summary>
        /// Apart from the phone number, these values from Init are kept only to be passed on to the
        /// contact form.
        /// </summary>
        private string _phoneNumber;
        private string _serviceEntitled;
        private string _serviceDescription;
        private bool _customerFaults;
        private bool _bulkFaults;
        private string _probableRootCause;
        protected IIssueManager IssueManager { get; }

        public LogAnIssueTestsViewModel(IIssueManager issueManager)
        {
            Title = "Log a Fault";

            IssueManager = issueManager;

            // initialise test state
            State = LogAnIssueTestState.InActive;
        }

        /// <summary>
        /// MvvmCross fills these parameters by name. The number goes through the notifying
        /// PhoneNumber property, and the rest are stored privately.
        /// </summary>
        public void Init(string number, bool customerFaults, bool bulkFaults, string probableRootCause, string serviceEntitled, string serviceDescription)
        {
            PhoneNumber = number;

            _customerFaults = customerFaults;
            _bulkFaults = bulkFaults;
            _probableRootCause = probableRootCause;
            _serviceEntitled = serviceEntitled;
            _serviceDescription = serviceDescription;
        }

        /// <summary>
        /// This is async void so Start does not block. LoadTestsAsync catches its own errors, so
        /// none escape here.
        /// </summary>
        public override async void Start()
        {
            base.Start();

            await LoadTestsAsync();
        }

        public async Task LoadTestsAsync()
        {
            IsBusy = true;

            try
            {
                // The same product type and test group strings are used again when creating and
                // polling tests, so all three calls refer to the same entity.
                var tests = await IssueManager.GetEntityTestsAsync("Product", PhoneNumber
                    , "Special Investigation_Int_Cust_General", "INTERNAL BSS", nameof(LogAnIssueTestsViewModel));

                // The whole collection is replaced, so the TestItems setter raises a single change
                // for the list binding.
                TestItems = new ObservableCollection<LogAnIssueTestDataItemViewModel>(tests);
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException e)
            {
                ShowWebServiceErrorModalPopup(e);
            }
            catch (System.Exception e)
            {
                ShowGenericErrorModalPopup(e);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task CreateTestAsync(LogAnIssueTestDataItemViewModel t)
        {
            // The row is found by TestType, so the updates land on the instance already bound in
            // TestItems.
            var test = TestItems.Where(ti => ti.TestType == t.TestType).FirstOrDefault();

            var testRequestId = await IssueManager.CreateEntityTestAsync("Product", PhoneNumber
                , "Special Investigation_Int_Cust_General", test.TestType, nameof(LogAnIssueTestsViewModel));

            test.Busy = true;

            // Waits the padded expected time, in seconds, before the first poll: an ExecutionTime
            // of 10 waits 12,000 ms.
            await Task.Delay(test.ExtraExecutionTime*1000);

            var completed = false;
            LogAnIssueTestDataItemViewModel testResult = null;
            // Polls, with no limit on attempts, until the service returns a result that is not
            // null.
            while (!completed)
            {
                testResult = await IssueManager.GetEntityTestResultsAsync(testRequestId, "Product", PhoneNumber
                    , "Special Investigation_Int_Cust_General", "INTERNAL BSS", nameof(LogAnIssueTestsViewModel));

                if (testResult != null)
                {
                    completed = true;
                    // Row updates run on the main thread because each setter raises property
                    // changes that the UI is bound to.
                    InvokeOnMainThread(() =>
                    {
                        test.Completed = true;
                        test.Busy = false;
                        test.Description = testResult.Description;
                        test.ExecutionDateTime = testResult.ExecutionDateTime;
                        test.ExecutionTime = testResult.ExecutionTime;
                        test.InteractionStatus = testResult.InteractionStatus;
                        test.ProbableRootCause = testResult.ProbableRootCause;
                        test.RequestedBy = testResult.RequestedBy;
                        // TestType is overwritten from the result, so any later lookup by type
                        // matches the value the service returned.
                        test.TestType = testResult.TestType;
                    });
                }
                else
                {
                    // Waits ExecutionTime × 50 ms between polls; for example, 20 gives 1,000 ms.
                    await Task.Delay(test.ExecutionTime*50);
                }
            }
        }

        #region Properties
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { SetProperty(ref _phoneNumber, value); }
        }

        private ObservableCollection<LogAnIssueTestDataItemViewModel> _testItems;
        public ObservableCollection<LogAnIssueTestDataItemViewModel> TestItems
        {
            get { return _testItems; }
            set { SetProperty(ref _testItems, value); }
        }

        /// <summary>
        /// This enum is nested, so outside code refers to it as
        /// LogAnIssueTestsViewModel.LogAnIssueTestState.
        /// </summary>
        public enum LogAnIssueTestState
        {
            InActive,
            Running,
            Completed
        }

        private LogAnIssueTestState _state;
        public LogAnIssueTestState State
        {
            get { return _state; }
            set
            {
                // The three dependent getters switch on State, so they are notified only when
                // State actually changes.
                if (SetProperty(ref _state, value))
                {
                    RaisePropertyChanged(() => TestDescription);
                    RaisePropertyChanged(() => TestTitle);
                    RaisePropertyChanged(() => AllCompleted);
                }
            }
        }

        public string TestTitle
        {
            get
            {
                switch (State)
                {
                    case LogAnIssueTestState.InActive: return "Available Tests";

                    case LogAnIssueTestState.Running: return "Available Tests";

                    case LogAnIssueTestState.Completed: return "Test Summary";
                }

                // This can only be reached with a value outside the three named members, such as
                // an integer cast to the enum.
                throw new ArgumentOutOfRangeException("TestTitle has a none matching state");
            }
        }

        public string TestDescription
        {
            get
            {
                switch (State)
                {
                    case LogAnIssueTestState.InActive:
                        return "Would you like to initiate tests on the following items?";

                    case LogAnIssueTestState.Running:
                        return "Please wait a few minutes while the tests are being carried out:";

                    case LogAnIssueTestState.Completed:
                        return "We have found the following causes:";
                }

                throw new ArgumentOutOfRangeException("TestDescription has a none matching state");
            }
        }

        public bool AllCompleted
        {
            get
            {
                switch (State)
                {
                    case LogAnIssueTestState.InActive:
                        return false;

                    case LogAnIssueTestState.Running:
                        return false;

                    case LogAnIssueTestState.Completed:
                        return true;
                }

                throw new ArgumentOutOfRangeException("TestDescription has a none matching state");
            }
        }
        #endregion

        #region Commands
        private IMvxAsyncCommand _initiateCommand;
        public IMvxAsyncCommand InitiateCommand
        {
            get
            {
                return _initiateCommand ?? (_initiateCommand = new MvxAsyncCommand(InitiateTestsAsync));
            }
        }

        /// <summary>
        /// The tests run strictly in order. An exception from any test ends the loop and skips the
        /// rest. Except on session expiry, the catches reset State to InActive so the screen offers
        /// the tests again.
        /// </summary>
        private async Task InitiateTestsAsync()
        {
            var failed = false;
            try
            {
                // If no tests were loaded, nothing runs and State stays InActive.
                if (TestItems != null)
                {
                    State = LogAnIssueTestState.Running;
                    foreach (var t in TestItems)
                    {
                        await CreateTestAsync(t);
                    }

                    State = LogAnIssueTestState.Completed;
                }
            }
            catch (NotConnectedException)
            {
                State = LogAnIssueTestState.InActive;
                if (!failed)
                {
                    ShowNotConnectedModalPopup();
                    failed = true;
                }
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                State = LogAnIssueTestState.InActive;
                if (!failed)
                {
                    ShowWebServiceErrorModalPopup(ex);
                    failed = true;
                }
            }
            catch (System.Exception ex)
            {
                State = LogAnIssueTestState.InActive;
                if (!failed)
                {
                    ShowGenericErrorModalPopup(ex);
                    failed = true;
                }
            }
            finally
            {
                IsBusy = false;
            }
        }

        private IMvxCommand _continueCommand;
        public IMvxCommand ContinueCommand
        {
            get
            {
                return _continueCommand ?? (_continueCommand = new MvxCommand(() =>
                {
                    // These anonymous property names must match the contact form's Init parameter
                    // names for MvvmCross to pass the values through.
                    ShowViewModel<LogAnIssueContactFormViewModel>(new
                    {
                        phoneNumber = PhoneNumber,
                        customerFaults = _customerFaults,
                        bulkFaults = _bulkFaults,
                        probableRootCause = _probableRootCause,
                        serviceEntitled = _serviceEntitled,
                        serviceDescription = _serviceDescription
                    });
                }));
            }
        }

        private IMvxCommand _backCommand;
        public IMvxCommand BackCommand
        {
            get
            {
                return _backCommand ?? (_backCommand = new MvxCommand(() =>
                {
                    // Pops the current screen off the navigation stack instead of opening a new
                    // one.
                    ChangePresentation(new ClosePresentationHint { CloseType = CloseType.Pop });
                }));
            }
        }
        #endregion
    }
}
