/*
 * Holds the state of one line test for binding: its type, description, timing, result and progress
 * flags. Every settable property notifies through SetProperty, so the tests screen can update a
 * row in place while it polls.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class LogAnIssueTestDataItemViewModel : MvxViewModel
    {
        private string _testType;
        public string TestType
        {
            get { return _testType; }
            set { SetProperty(ref _testType, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        private int _executionTime;
        public int ExecutionTime
        {
            get { return _executionTime; }
            set { SetProperty(ref _executionTime, value); }
        }

        /// <summary>
        /// The expected time plus a fifth, cut down to a whole number: 10 gives 12, and 7 gives 8
        /// because 8.4 is truncated. It raises no notification of its own when ExecutionTime
        /// changes.
        /// </summary>
        public int ExtraExecutionTime
        {
            get { return (int) (ExecutionTime*1.2); }
        }

        private double _loadingPercentage;
        public double LoadingPercentage
        {
            get { return _loadingPercentage; }
            set { SetProperty(ref _loadingPercentage, value); }
        }

        private string _interactionStatus;
        public string InteractionStatus
        {
            get { return _interactionStatus; }
            set { SetProperty(ref _interactionStatus, value); }
        }

        private string _probableRootCause;
        public string ProbableRootCause
        {
            get { return _probableRootCause; }
            set { SetProperty(ref _probableRootCause, value); }
        }

        private DateTime _executionDateTime;
        public DateTime ExecutionDateTime
        {
            get { return _executionDateTime; }
            set { SetProperty(ref _executionDateTime, value); }
        }

        private bool _completed;
        public bool Completed
        {
            get { return _completed; }
            set { SetProperty(ref _completed, value); }
        }

        /// <summary>
        /// This is true only while a run is in progress. Completed is separate and stays true once
        /// results arrive.
        /// </summary>
        private bool _busy;
        public bool Busy
        {
            get { return _busy; }
            set { SetProperty(ref _busy, value); }
        }
    }
}
