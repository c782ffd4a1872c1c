/*
 * Shows contract progress for the current product and files an upgrade or renewal case. Start
 * launches LoadAccountDetailsAsync without awaiting it. That method copies the month counts and
 * dates from the products manager, raises changes for all properties, and fires DataLoaded whether
 * or not the load worked. CanUpgrade, ButtonText, UpgradeMessage and MonthsCompletePercentage are
 * all derived from the month counts. Step2Command validates the contact details, creates a case
 * whose type depends on CanUpgrade, and navigates to UpgradeStep2ViewModel with that type and the
 * returned reference.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Exceptions;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using ZentaNo.Navigation;
using ZentaNo.Helpers;

namespace ZentaNo.ViewModels
{
    public class UpgradeViewModel : MyProductsBaseViewModel
    {
        #region Fields
        private int _monthsComplete;
        private int _monthsTotal;
        private DateTime _expiryDate;
        private DateTime _renewalDate;
        private string _contactNumber;
        private string _contactEmail;
        private IMvxAsyncCommand _step2Command;
        #endregion

        #region GAnalytics
        public override string GoogleAnalyticsTitle => "Upgrade | Subscription";
        #endregion

        #region Properties

        protected IDeviceManager DeviceManager { get; }
        protected IProductsManager ProductsManager { get; }
        protected ICaseManager CaseManager { get; }

        /// <summary>
        /// Invoked from the finally block of LoadAccountDetailsAsync, so subscribers hear once per
        /// load, even after a failure. Because this is a plain property, assigning it with =
        /// replaces any earlier handler.
        /// </summary>
        public EventHandler DataLoaded { get; set; }

        #endregion

        #region Constructor
        public UpgradeViewModel(IDeviceManager deviceManager, IProductsManager productsManager, ICaseManager caseManager)
        {
            DeviceManager = deviceManager;
            ProductsManager = productsManager;
            CaseManager = caseManager;

            Title = "Upgrade";
        }
        #endregion

        public override void Start()
        {
            base.Start();

            // Not awaited, so Start returns at once. LoadAccountDetailsAsync handles its own
            // exceptions and clears IsBusy itself.
            LoadAccountDetailsAsync().ConfigureAwait(false);
        }

        public async Task LoadAccountDetailsAsync()
        {
            try
            {
                IsBusy = true;

                // Because of ConfigureAwait(false), the setters below and the finally block may
                // run off the captured context.
                var accountDetailsModel = await ProductsManager.GetAccountDetailsAsync(ProductId, "UpgradeViewModel").ConfigureAwait(false);

                // A null model throws here, and that exception ends in the generic error popup.
                MonthsComplete = accountDetailsModel.MonthsComplete;
                MonthsTotal = accountDetailsModel.MonthsTotal;
                ExpiryDate = accountDetailsModel.ExpiryDate;
                RenewalDate = accountDetailsModel.RenewalDate;

                // Refreshes every binding at once, including ButtonText and UpgradeMessage, which
                // no setter raises on its own.
                RaiseAllPropertiesChanged();
            }
            catch (NotConnectedException nce)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException nse)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException wse)
            {
                ShowWebServiceErrorModalPopup(wse);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
            finally
            {
                IsBusy = false;

                // Signal completion
                DataLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        #region Bindable Properties

        public int MonthsComplete
        {
            get { return _monthsComplete; }
            set
            {
                // A change here also raises CanUpgrade and the percentage. ButtonText and
                // UpgradeMessage are refreshed only by RaiseAllPropertiesChanged after loading.
                if (SetProperty(ref _monthsComplete, value))
                {
                    RaisePropertyChanged(() => CanUpgrade);
                    RaisePropertyChanged(() => MonthsCompletePercentage);
                }
            }
        }

        public int MonthsTotal
        {
            get { return _monthsTotal; }
            set
            {
                if (SetProperty(ref _monthsTotal, value))
                {
                    RaisePropertyChanged(() => MonthsCompletePercentage);
                }
            }
        }

        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set { SetProperty(ref _expiryDate, value); }
        }

        public DateTime RenewalDate
        {
            get { return _renewalDate; }
            set { SetProperty(ref _renewalDate, value); }
        }

        /// <summary>
        /// 22 or more completed months makes Step2Command file a ContractRenewal case. Fewer months
        /// files ContractUpgrade.
        /// </summary>
        public bool CanUpgrade => MonthsComplete >= 22;

        /// <summary>
        /// The getter also sets Title as a side effect: at 22 or more months it sets "Upgrade", and
        /// below that "Renew". The page title therefore changes whenever the view reads this
        /// property.
        /// </summary>
        public string ButtonText
        {
            get
            {
                if (CanUpgrade)
                {
                    Title = "Upgrade";
                    return "Request upgrade";
                }
                Title = "Renew";

                return "Request renewal";
            }
        }

        /// <summary>
        /// The month thresholds are: 17 or fewer gives the first message, 18 to 21 the second, and
        /// 22 or more the last. For example, 20 months falls in the second band.
        /// </summary>
        public string UpgradeMessage
        {
            get
            {
                if (MonthsComplete <= 17)
                    return "Still a while to go until your next upgrade!";

                if (MonthsComplete <= 21)
                    return "Almost there! Your upgrade is only a few months away!";

                return "Yay! You qualify for a renewal.";

            }
        }

        public int MonthsCompletePercentage
        {
            get
            {
                // The result is floored to a whole percent: 11 of 24 months gives floor(45.83) =
                // 45. From 24 months up the value is fixed at 100.
                if (MonthsComplete < 24)
                {
                    return (int)Math.Floor((double)MonthsComplete / MonthsTotal * 100);
                }
                return 100;
            }
        }

        public string ContactNumber
        {
            get { return _contactNumber; }
            set { SetProperty(ref _contactNumber, value); }
        }

        public string ContactEmail
        {
            get { return _contactEmail; }
            set { SetProperty(ref _contactEmail, value); }
        }

        public IMvxAsyncCommand Step2Command
        {
            get
            {
                return _step2Command ?? (_step2Command = new MvxAsyncCommand(async () =>
                {
                    if (Validate())
                    {
                        if (CanUpgrade)
                        {
                            try
                            {
                                IsBusy = true;

                                // The case notes carry the contact number, the email only when one
                                // was entered, and the product's plan number. The returned
                                // reference is shown on the next screen.
                                var refenceNumber = await CaseManager.CreateCaseAsync(CaseType.ContractRenewal, ContactId, AccountSource, "UpgradeViewModel", null, new[] { "New Contract Renewal Case from Prirodex app", "Please contact the customer on " + ContactNumber + (!string.IsNullOrEmpty(ContactEmail) ? " or " + ContactEmail : ""), "Product to upgrade: " + Product.PlanNumber });

                                // The anonymous member names must match the parameter names of
                                // UpgradeStep2ViewModel.Init.
                                ShowViewModel<UpgradeStep2ViewModel>(new { caseType = CaseType.ContractRenewal, referenceNumber = refenceNumber });
                            }
                            catch (NotConnectedException nce)
                            {
                                ShowNotConnectedModalPopup();
                            }
                            catch (NotLoggedInException nse)
                            {
                                LoginSessionExpiredCommand.Execute();
                            }
                            catch (WebServiceException wse)
                            {
                                ShowWebServiceErrorModalPopup(wse);
                            }
                            catch (Exception ex)
                            {
                                ShowGenericErrorModalPopup(ex);
                            }
                            finally
                            {
                                IsBusy = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                IsBusy = true;

                                // Same request as the branch above, but with the ContractUpgrade
                                // case type.
                                var caseNumber = await CaseManager.CreateCaseAsync(CaseType.ContractUpgrade, ContactId, AccountSource, "UpgradeViewModel", null, new[] { "New Contract Upgrade Case from Prirodex app", "Please contact the customer on " + ContactNumber + (!string.IsNullOrEmpty(ContactEmail) ? " or " + ContactEmail : ""), "Product to upgrade: " + Product.PlanNumber });

                                ShowViewModel<UpgradeStep2ViewModel>(new { caseType = CaseType.ContractUpgrade, referenceNumber = caseNumber });
                            }
                            catch (NotConnectedException nce)
                            {
                                ShowNotConnectedModalPopup();
                            }
                            catch (NotLoggedInException nse)
                            {
                                LoginSessionExpiredCommand.Execute();
                            }
                            catch (WebServiceException wse)
                            {
                                ShowWebServiceErrorModalPopup(wse);
                            }
                            catch (Exception ex)
                            {
                                ShowGenericErrorModalPopup(ex);
                            }
                            finally
                            {
                                IsBusy = false;
                            }
                        }
                    }
                }));
            }
        }
        #endregion

        /// <summary>
        /// The number is required and must pass MobileNumberValidator. The email is optional but is
        /// format-checked when entered. The empty check in the number's format rule leaves an empty
        /// number to the required rule alone.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => ContactNumber, "How can we get hold of you");

            Validator.AddRule(
                () => ContactNumber,
                () => RuleResult.Assert(string.IsNullOrEmpty(ContactNumber) || MobileNumberValidator.FormatIsValid(ContactNumber),
                    "Contact number format incorrect"));

            Validator.AddRule(
                () => ContactEmail,
                () => RuleResult.Assert(string.IsNullOrEmpty(ContactEmail) || EmailValidator.FormatIsValid(ContactEmail),
                    "Email format incorrect"));
        }
    }
}
