/*
 * Runs a step-by-step tutorial over data taken from a child DashboardViewModel. Start creates that
 * view model once and listens for its LayoutBillEvent; the handler copies the charts, friendly
 * name and bill items on the main thread, then raises DataReadyEvent. The next and previous
 * commands move CurrentTutorialStep along TutorialSteps. Stepping past the last step, or closing,
 * sets TutorialDeactivated, records the tutorial as seen and raises TutorialCompletedEvent, once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;
using ZentaNo.Enumerations;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    /// <summary>
    /// Walks the user through the dashboard one step at a time, over the dashboard of the favourite product.
    /// </summary>
    public class TutorialViewModel : BaseViewModel
    {
        /// <summary>
        /// Init reads this from a navigation parameter as JSON; only the analytics title depends on
        /// it.
        /// </summary>
        public enum TutorialActivator
        {
            Dashboard,
            GetHelp
        }

        // The steps in the order they are shown; DashboardTutorialStepExtension.StepCopy gives each bubble's text.
        static readonly DashboardTutorialStep[] TutorialSteps =
        {
            DashboardTutorialStep.TutorialLanding,
            DashboardTutorialStep.Hamburger,
            DashboardTutorialStep.ProductSelection,
            DashboardTutorialStep.UsageChart,
            DashboardTutorialStep.UsageHistoryButton,
            DashboardTutorialStep.DetailedBillButton,
            DashboardTutorialStep.PayNowButton,
            DashboardTutorialStep.DashboardTab,
            DashboardTutorialStep.ProductTab,
            DashboardTutorialStep.AccountTab,
            DashboardTutorialStep.HelpTab,
            DashboardTutorialStep.ShopTab
        };

        private TutorialActivator _activator;
        private DashboardViewModel _dashboard;

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return _activator == TutorialActivator.GetHelp ? "Dashboard Tutorial | Get Help" : "Dashboard Tutorial";
            }
        }

        public event EventHandler DataReadyEvent;
        public event EventHandler TutorialCompletedEvent;

        /// <summary>
        /// Read from settings on each get; no change notification is raised for it.
        /// </summary>
        public bool IsOnnet
        {
            get { return SettingsManager.GetONNET(); }
        }

        /// <summary>
        /// Starts at the landing step; TutorialDeactivated, which is not in TutorialSteps, marks
        /// the end.
        /// </summary>
        private DashboardTutorialStep _currentTutorialStep = DashboardTutorialStep.TutorialLanding;
        public DashboardTutorialStep CurrentTutorialStep
        {
            get { return _currentTutorialStep; }
            private set { SetProperty(ref _currentTutorialStep, value); }
        }

        private bool _dataReady;
        public bool DataReady
        {
            get { return _dataReady; }
            private set { SetProperty(ref _dataReady, value); }
        }

        /// <summary>
        /// Starts as an empty list, and OnDashboardLoaded turns a null chart list into an empty
        /// one, so it is never null.
        /// </summary>
        private List<ProgressChartModel> _chartModel = new List<ProgressChartModel>();
        public List<ProgressChartModel> ChartModel
        {
            get { return _chartModel; }
            private set { SetProperty(ref _chartModel, value); }
        }

        // One collection for the tutorial's life: the views take it once as their items source.
        public ObservableCollection<DashboardBillItem> BillItems { get; } = new ObservableCollection<DashboardBillItem>();

        private string _productFriendlyName;
        public string ProductFriendlyName
        {
            get { return _productFriendlyName; }
            private set { SetProperty(ref _productFriendlyName, value); }
        }

        /// <summary>
        /// tutorialActivator (Dashboard, GetHelp navigation) or toHelp (Get Help detail): a JSON TutorialActivator.
        /// </summary>
        public void Init(string tutorialActivator = null, string toHelp = null)
        {
            // When both are given, tutorialActivator wins; with neither, the activator falls back
            // to Dashboard.
            var activator = tutorialActivator ?? toHelp;
            // Text that does not parse as a TutorialActivator makes JsonConvert throw out of Init.
            _activator = string.IsNullOrEmpty(activator)
                ? TutorialActivator.Dashboard
                : JsonConvert.DeserializeObject<TutorialActivator>(activator);

            Title = "Dashboard Tutorial";
        }

        public override void Start()
        {
            base.Start();

            // Keeps a second Start from creating another dashboard view model and subscribing
            // OnDashboardLoaded twice.
            if (_dashboard != null)
                return;

            // The dashboard view model loads the favourite product's charts and bill items, as on the dashboard.
            CreateViewModel(ref _dashboard);
            // If the dashboard raises LayoutBillEvent more than once, each raise replaces the
            // copied data.
            _dashboard.LayoutBillEvent += OnDashboardLoaded;
        }

        private void OnDashboardLoaded(object sender, EventArgs e)
        {
            // Property and collection changes are made on the main thread, where the bound views
            // observe them, whatever thread raised the event.
            InvokeOnMainThread(() =>
            {
                ChartModel = _dashboard.ChartModel ?? new List<ProgressChartModel>();
                ProductFriendlyName = _dashboard.PrimaryProduct?.FriendlyName;

                // Clearing first makes a repeated load replace the items instead of appending to
                // them.
                BillItems.Clear();
                foreach (var billItem in _dashboard.BillItems ?? new ObservableCollection<DashboardBillItem>())
                {
                    BillItems.Add(billItem);
                }

                // DataReady is set before the event, so a handler reading it already sees true.
                DataReady = true;
                DataReadyEvent?.Invoke(this, EventArgs.Empty);
            });
        }

        private void CompleteTutorial()
        {
            // Makes completion happen once: a second close neither writes the setting nor raises
            // the event again.
            if (CurrentTutorialStep == DashboardTutorialStep.TutorialDeactivated)
                return;

            CurrentTutorialStep = DashboardTutorialStep.TutorialDeactivated;
            SettingsManager.SetHasSeenTutorial(true);
            TutorialCompletedEvent?.Invoke(this, EventArgs.Empty);
        }

        private MvxCommand _nextTutorialStepCommand;
        public MvxCommand NextTutorialStepCommand
        {
            get
            {
                return _nextTutorialStepCommand ?? (_nextTutorialStepCommand = new MvxCommand(() =>
                {
                    // After completion the step is TutorialDeactivated, which IndexOf does not
                    // find, so Next then does nothing.
                    var index = Array.IndexOf(TutorialSteps, CurrentTutorialStep);
                    if (index < 0)
                        return;

                    // Example: from ShopTab at index 11, index + 1 equals the length of 12, so
                    // Next completes the tutorial.
                    if (index + 1 < TutorialSteps.Length)
                        CurrentTutorialStep = TutorialSteps[index + 1];
                    else
                        CompleteTutorial();
                }));
            }
        }

        private MvxCommand _previousTutorialStepCommand;
        public MvxCommand PreviousTutorialStepCommand
        {
            get
            {
                return _previousTutorialStepCommand ?? (_previousTutorialStepCommand = new MvxCommand(() =>
                {
                    var index = Array.IndexOf(TutorialSteps, CurrentTutorialStep);
                    // Previous does nothing on the landing step (index 0) and after completion
                    // (index -1).
                    if (index > 0)
                        CurrentTutorialStep = TutorialSteps[index - 1];
                }));
            }
        }

        private MvxCommand _closeTutorialCommand;
        public MvxCommand CloseTutorialCommand
        {
            get
            {
                // Close completes the tutorial from any step, through the same once-only guard.
                return _closeTutorialCommand ?? (_closeTutorialCommand = new MvxCommand(CompleteTutorial));
            }
        }

        private MvxCommand _navigateToDashboardCommand;
        public MvxCommand NavigateToDashboardCommand
        {
            get
            {
                return _navigateToDashboardCommand ?? (_navigateToDashboardCommand = new MvxCommand(() =>
                {
                    // Leaves the tutorial without calling CompleteTutorial, so the seen setting is
                    // not written here.
                    ShowViewModel<DashboardViewModel>();
                }));
            }
        }
    }
}
