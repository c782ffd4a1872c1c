/*
 * Confirmation screen shown after an upgrade or renewal case has been created. Init receives the
 * case type and reference number as navigation values and stores them in bindable properties.
 * BodyText picks its wording from CaseType. The two commands navigate to the logged-in tabs or to
 * the tracking screen.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
    public class UpgradeStep2ViewModel : BaseViewModel
    {
        #region Fields

        private CaseType _caseType;
        private string _referenceNumber;
        private IMvxCommand _completeUpgradeCommand;
        private IMvxCommand _trackCommand;

        #endregion

        #region Properties
        protected IDeviceManager DeviceManager { get; }
        protected IProductsManager ProductsManager { get; }
        #endregion

        #region Constructor
        public UpgradeStep2ViewModel(IDeviceManager deviceManager, IProductsManager productsManager)
        {
            DeviceManager = deviceManager;
            ProductsManager = productsManager;

            Title = "Upgrade";
        }
        #endregion

        public override async void Start()
        {
            base.Start();
        }

        /// <summary>
        /// The parameter names match the caseType and referenceNumber members of the anonymous
        /// object that UpgradeViewModel passes. MvvmCross maps navigation values to Init parameters
        /// by name, so renaming either side breaks the hand-off.
        /// </summary>
        public void Init(CaseType caseType, string referenceNumber)
        {
            ReferenceNumber = referenceNumber;
            CaseType = caseType;
        }

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "Upgrade Step 2";
        #endregion

        #region Bindable Properties

        public CaseType CaseType
        {
            get { return _caseType; }
            set { SetProperty(ref _caseType, value); }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { SetProperty(ref _referenceNumber, value); }
        }

        /// <summary>
        /// ContractRenewal gets the upgrade wording and every other case type gets the renewal
        /// wording. This matches UpgradeViewModel, which files ContractRenewal when CanUpgrade is
        /// true.
        /// </summary>
        public string BodyText
        {
            get
            {
                if (CaseType == CaseType.ContractRenewal)
                    return "One of our Prirodex champions will contact you shortly to help you complete your upgrade.";
                else
                    return "One of our Prirodex champions will contact you shortly to help you complete your renewal.";
            }
        }

        public IMvxCommand CompleteUpgradeCommand
        {
            get
            {
                // Each command is created on first read and cached, so bindings always get the
                // same instance.
                return _completeUpgradeCommand ??
                       (_completeUpgradeCommand = new MvxCommand(() => ShowViewModel<LoggedInTabViewModel>()));
            }
        }

        public IMvxCommand TrackCommand
        {
            get
            {
                return _trackCommand ??
                       (_trackCommand = new MvxCommand(() => ShowViewModel<TrackViewModel>()));
            }
        }

        #endregion        
    }
}
