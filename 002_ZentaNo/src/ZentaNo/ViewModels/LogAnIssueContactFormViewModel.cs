/*
 * Runs a fault-logging contact form. Init stores the service context it is given, loads the
 * symptom mappings for the service description and turns each mapping's Attribute2 into a numbered
 * drop-down item. The user picks a symptom and enters contact details, which the rules set in
 * ConfigureValidation check. ContinueCommand runs LogIssue, which validates the form, finds the
 * chosen symptom's mapping again by title, fetches migration status for the phone number, builds a
 * key=value description and creates a ticket interaction before showing the logged-issue modal.
 * Both async paths hold IsBusy while they run and send failures to the matching popup or to the
 * session-expired command.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Responses;
using ZentaNo.Models;
using System.Collections.ObjectModel;
using MvvmValidation;
using ZentaNo.Helpers;
using Newtonsoft.Json;
using ZentaNo.Exceptions;
using ZentaNo.Enumerations;

namespace ZentaNo.ViewModels
{
    public class LogAnIssueContactFormViewModel : BaseValidationViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return "Symptom Selection | Log a Fault"; }
        }

        /// <summary>
        /// These five fields keep Init's arguments unchanged; only LogIssue reads them back, for
        /// the ticket description and request.
        /// </summary>
        private bool _customerFaults;
        private bool _bulkFaults;
        private string _probableRootCause;
        private string _serviceEntitled;
        private string _serviceDescription;
        protected IIssueManager IssueManager { get; }
        /// <summary>
        /// Set by Init and read by LogIssue without null checks, so LogIssue relies on Init having
        /// loaded the symptoms first.
        /// </summary>
        private GetLogAFaultSymptomsResponse _symptomsList;

        /// <summary>
        /// Starts as an empty collection so the view has a list to bind to before Init finishes.
        /// </summary>
        private ObservableCollection<DropDownItem> _symptoms = new ObservableCollection<DropDownItem>();

        private DropDownItem _selectedSymptom;

        private string _phoneNumber;
        private string _emailAddress;
        private string _preferredContactNumber;
        private bool _termsAndConditionsAccepted;

        public LogAnIssueContactFormViewModel(IIssueManager issueManager)
        {
            Title = "Log a Fault";

            IssueManager = issueManager;
        }

        public async void Init(string phoneNumber, bool customerFaults, bool bulkFaults, string probableRootCause, string serviceEntitled, string serviceDescription)
        {
            try
            {
                IsBusy = true;

                // The context is stored before the await, so it is in place even if the symptom
                // fetch fails.
                PhoneNumber = phoneNumber;

                _customerFaults = customerFaults;
                _bulkFaults = bulkFaults;
                _probableRootCause = probableRootCause;
                _serviceEntitled = serviceEntitled;
                _serviceDescription = serviceDescription;

                _symptomsList = await IssueManager.GetLogAFaultSymptomsAsync(_serviceDescription, nameof(LogAnIssueContactFormViewModel));

                var symptomsDropDownList = new ObservableCollection<DropDownItem>();
                // Ids start at 1 and follow mapping order, so three mappings give Ids 1, 2 and 3.
                var dropDownId = 1;
                // The null-conditional chain makes a null response, or any null level within it,
                // count the same as an empty list.
                if (_symptomsList?.PayloadReferenceData?.Symptoms?.SymptomMappings?.Count > 0)
                {
                    foreach (var symptom in _symptomsList.PayloadReferenceData.Symptoms.SymptomMappings)
                    {
                        symptomsDropDownList.Add(new DropDownItem
                        {
                            Id = dropDownId++,
                            Title = symptom.Attribute2
                        });
                    }
                }

                // Clear changes the existing instance without going through SetProperty, so the
                // change is raised by hand. The throw then routes to a catch below for a popup,
                // and the list stays empty.
                if (symptomsDropDownList?.Count == 0)
                {
                    Symptoms.Clear();
                    RaisePropertyChanged(() => Symptoms);

                    throw new FriendlyPrirodexException("Unable to load symptoms list.");
                }

                // Assigning through the setter lets SetProperty raise the change for the new
                // collection.
                Symptoms = symptomsDropDownList;
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (Exceptions.WebServiceException e)
            {
                ShowWebServiceErrorModalPopup(e);
            }
            catch (System.Exception e)
            {
                ShowGenericErrorModalPopup(e);
            }
            finally
            {
                // Runs on every path, including caught exceptions, so the busy state never stays
                // on.
                IsBusy = false;
            }
        }

        #region Properties
        public ObservableCollection<DropDownItem> Symptoms
        {
            get { return _symptoms; }
            set { SetProperty(ref _symptoms, value); }
        }

        public DropDownItem SelectedSymptom
        {
            get { return _selectedSymptom; }
            set { SetProperty(ref _selectedSymptom, value); }
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set { SetProperty(ref _phoneNumber, value); }
        }

        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                // SetProperty returns true only when the value really changed, so SetError is
                // called only for real edits.
                if (SetProperty(ref _emailAddress, value))
                {
                    SetError(() => EmailAddress);
                }
            }
        }

        public string PreferredContactNumber
        {
            get { return _preferredContactNumber; }
            set
            {
                if (SetProperty(ref _preferredContactNumber, value))
                {
                    SetError(() => PreferredContactNumber);
                }
            }
        }

        public bool TermsAndConditionsAccepted
        {
            get { return _termsAndConditionsAccepted; }
            set { SetProperty(ref _termsAndConditionsAccepted, value); }
        }
        #endregion

        #region Validation
        /// <summary>
        /// SelectedSymptom must be set and must not carry DropDownItem.DEFAULT_VALUE_ID.
        /// PreferredContactNumber is required and must pass MobileNumberValidator, and
        /// TermsAndConditionsAccepted must be true.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => SelectedSymptom, "Please select");
            Validator.AddRequiredRule(() => PreferredContactNumber, "How can we get hold of you");

            Validator.AddRule(() => SelectedSymptom,
                () => RuleResult.Assert(SelectedSymptom != null && SelectedSymptom.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select"));
            Validator.AddRule(() => PreferredContactNumber,
                () => RuleResult.Assert(MobileNumberValidator.FormatIsValid(PreferredContactNumber), "Number format incorrect"));
            // Email is optional: null or "" passes, and any other text must pass EmailValidator.
            Validator.AddRule(() => EmailAddress,
                () => RuleResult.Assert(string.IsNullOrEmpty(EmailAddress) || EmailValidator.FormatIsValid(EmailAddress), "Email format incorrect"));
            Validator.AddRule(() => TermsAndConditionsAccepted,
                () => RuleResult.Assert(TermsAndConditionsAccepted, "The important stuff"));
        }
        #endregion

        #region Commands
        private IMvxCommand _continueCommand;

        public IMvxCommand ContinueCommand
        {
            get
            {
                // Built on first access and cached, so every binding gets the same command
                // instance.
                return _continueCommand ?? (_continueCommand = new MvxAsyncCommand(async () =>
                        {
                            await LogIssue();
                        }));
            }
        }

        private IMvxCommand _tandCCommand;
        public IMvxCommand TandCCommand
        {
            get
            {
                return _tandCCommand ?? (_tandCCommand = new MvxCommand(() =>
                {
                    // The anonymous object carries the navigation parameters for the web view: the
                    // link to show, how to go back, the analytics title and the dismissal type.
                    ShowViewModel<GenericWebViewViewModel>(new { webViewLink = WebViewLink.TermsAndConditions, goBack = GenericWebViewGoBack.JustPopMe, analyticsTitle = WebViewLink.TermsAndConditions.ToAnalyticsTitle(), closeType = DismissalType.Back });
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
                    // Pops this view off the navigation stack.
                    ChangePresentation(new ClosePresentationHint { CloseType = CloseType.Pop });
                }));
            }
        }
        #endregion

        #region Private methods
        private async Task LogIssue()
        {
            // An invalid form returns before IsBusy is set, so it makes no service calls and shows
            // no busy state.
            if (!Validate())
            {
                return;
            }

            IsBusy = true;

            try
            {
                // Matches the selected item back to its mapping by title (Attribute2). If two
                // mappings share a title, the first one is used.
                var refData = _symptomsList
                         .PayloadReferenceData
                         .Symptoms
                         .SymptomMappings
                         .Where(x => x.Attribute2 == SelectedSymptom.Title)
                         .FirstOrDefault();

                var migrationStatus = await IssueManager.GetBusinessEntityMigrationStatusAsync(PhoneNumber, nameof(LogAnIssueContactFormViewModel));

                // Builds a comma-separated key=value string. Booleans print as True or False, and
                // a null from a null-conditional chain prints as nothing. For example, with no
                // bulk faults and an open fault, part of it reads
                // ",bulkFaultExists=False,openFaultExists=True".
                var problemDescription = new StringBuilder();
                problemDescription.Append($"bssStack={migrationStatus?.Payload?.BusinessEntityMigrationStatus?.BssStack}");
                problemDescription.Append($",serviceNumber={PhoneNumber}");
                problemDescription.Append($",bulkFaultExists={_bulkFaults}");
                problemDescription.Append($",openFaultExists={_customerFaults}");
                problemDescription.Append($",service={refData.Type2}");
                problemDescription.Append($",apid={migrationStatus?.Payload?.BusinessEntityMigrationStatus?.RolloutSummary?.Product?.AssignedProductId}");
                problemDescription.Append($",serviceEntitled={_serviceEntitled}");
                problemDescription.Append($",symptom={refData.Attribute2}");

                // Arguments are positional, so their order must match the manager's signature.
                // When there is no profile, first and last names fall back to empty strings.
                await IssueManager.CreateTicketInteractionAsync(
                    migrationStatus.Payload.BusinessEntityMigrationStatus.BssStack, refData.Type1, refData.Type2,
                    migrationStatus?.Payload?.BusinessEntityMigrationStatus?.RolloutSummary?.Product?.AssignedProductId,
                    PhoneNumber, problemDescription.ToString(), refData.Type3, "Unknown",
                    SettingsManager.GetProfile()?.FirstName ?? "", SettingsManager.GetProfile()?.LastName ?? "",
                    PreferredContactNumber, EmailAddress, refData.Attribute1, refData.Attribute2,
                    refData.Attribute3, nameof(LogAnIssueContactFormViewModel));
                
                // Passes this view model as the parameter to the logged-issue modal.
                ShowViewModel<IssueLoggedModalViewModel>(this);
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (Exceptions.WebServiceException e)
            {
                ShowWebServiceErrorModalPopup(e);
            }
            catch (System.Exception e)
            {
                ShowGenericErrorModalPopup(e);
            }
            finally
            {
                // Clears the busy state after success, a caught failure or a popup alike.
                IsBusy = false;
            }
        }
        #endregion
    }
}
