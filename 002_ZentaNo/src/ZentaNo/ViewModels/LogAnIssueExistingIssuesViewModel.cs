/*
 * Lists issues already logged for a service before the user goes on to the fault tests. Init
 * receives the issue list as a JSON string along with the service details and keeps the details in
 * fields. Start sets the Description text from the list and raises DataLoaded. ContinueCommand
 * forwards the service details to LogAnIssueTestsViewModel, and BackCommand pops this screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class LogAnIssueExistingIssuesViewModel : BaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Existing Issues | Log a Fault"; } }
        protected IIssueManager FaultManager { get; }
        protected IUserAccountManager UserAccountManager { get; }
        protected IOrdersManager OrdersManager { get; }

        /// <summary>
        /// Raised once Description has been set, so the view can refresh after the list is in
        /// place.
        /// </summary>
        public event EventHandler DataLoaded;

        public LogAnIssueExistingIssuesViewModel(IIssueManager faultManager, IUserAccountManager userAccountManager, IOrdersManager ordersManager)
        {
            FaultManager = faultManager;
            UserAccountManager = userAccountManager;
            OrdersManager = ordersManager;
            this.Title = "Log a Fault";
        }

        /// <summary>
        /// These values are held only so that ContinueCommand can pass them on to the next step.
        /// </summary>
        private string _number;

        private string _serviceEntitled;
        private string _serviceDescription;
        /// <summary>
        /// Not assigned anywhere in this class, so ContinueCommand forwards their default values:
        /// false, false and null.
        /// </summary>
        private bool _customerFaults;
        private bool _bulkFaults;

        private string _probableRootCause;

        #region PROPERTIES

        private string _description;
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        private ObservableCollection<LogAnIssueExistingIssuesItemViewModel> _listItems;
        public ObservableCollection<LogAnIssueExistingIssuesItemViewModel> ListItems
        {
            get { return _listItems; }
            set { SetProperty(ref _listItems, value); }
        }
        #endregion

        /// <summary>
        /// MvvmCross passes navigation values to Init by parameter name, which is why the issue
        /// list arrives as a JSON string rather than as objects.
        /// </summary>
        public void Init(string listItems, string number, string serviceEntitled, string serviceDescription)
        {
            // A null string leaves ListItems null. Otherwise the JSON must match the public
            // members of LogAnIssueExistingIssuesItemViewModel.
            ListItems = listItems == null ? null : JsonConvert.DeserializeObject<ObservableCollection<LogAnIssueExistingIssuesItemViewModel>>(listItems);
            _number = number;
            _serviceEntitled = serviceEntitled;
            _serviceDescription = serviceDescription;
        }

        #region METHODS
        public override async void Start()
        {
            base.Start();
            LoadIssueList();
        }

        private void LoadIssueList()
        {
            // A null list makes the null-conditional comparison false, so both a null and an empty
            // list show "No current issues logged.". A list of two shows the found message.
            Description = ListItems?.Count > 0 ? "We have found the following logged issues:" : "No current issues logged.";
            // No load runs here, so the busy flag is simply cleared.
            IsBusy = false;

            DataLoaded?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region COMMANDS

        private IMvxCommand _continueCommand;
        public IMvxCommand ContinueCommand
        {
            get
            {
                // The anonymous object's property names must match the Init parameter names of
                // LogAnIssueTestsViewModel.
                return _continueCommand ?? (_continueCommand = new MvxCommand(() =>
                    ShowViewModel<LogAnIssueTestsViewModel>(new { number = _number, serviceEntitled = _serviceEntitled, serviceDescription = _serviceDescription, customerFaults = _customerFaults, bulkFaults = _bulkFaults, probableRootCause = _probableRootCause })
                ));
            }
        }

        private IMvxCommand _backCommand;
        public IMvxCommand BackCommand
        {
            get
            {
                // Asks the presenter to pop this view off the navigation stack.
                return _backCommand ?? (_backCommand = new MvxCommand(() =>
                    ChangePresentation(new ClosePresentationHint {CloseType = CloseType.Pop})
                ));
            }
        }
        #endregion
    }

    /// <summary>
    /// Describes one issue row as deserialized from the JSON passed to Init. Its setters raise
    /// change notifications for bound views.
    /// </summary>
    public class LogAnIssueExistingIssuesItemViewModel : MvxViewModel
    {
        private string _symptom;
        public string Symptom
        {
            get { return _symptom; }
            set { SetProperty(ref _symptom, value); }
        }

        private string _reference;
        public string Reference
        {
            get { return _reference; }
            set { SetProperty(ref _reference, value); }
        }

        private string _status;
        public string Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }

        private DateTime _date;
        public DateTime Date
        {
            get { return _date; }
            set { SetProperty(ref _date, value); }
        }

        public ICommand Command;
    }
}
