/*
 * This is the entry screen for logging a fault. The user enters a number, which must not be empty,
 * and CheckNumberCommand asks IssueManager for that number's service entitlement. Any status other
 * than not-entitled opens the existing-issues screen, passing the number, the status and the
 * service description. A not-entitled status opens the failure modal. Service errors become the
 * base class's shared popups, and IsBusy is set for the length of the call.
 */
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.ViewModels;
using System;
using MvvmValidation;
using System.Threading.Tasks;

namespace ZentaNo.ViewModels
{
    public class LogAnIssueLandingViewModel : MyProductsBaseViewModel
    {
        public override string GoogleAnalyticsTitle
        {
            get { return "Log a Fault"; }
        }

        protected IIssueManager IssueManager { get; }

        public LogAnIssueLandingViewModel(IIssueManager issueManager)
        {
            IssueManager = issueManager;
            Title = "Log a Fault";
        }

        public override void Start()
        {
            base.Start();

            // CommandCenter follows whether the base class set a plan number: a null or empty
            // value gives false, and any other value gives true.
            if (string.IsNullOrEmpty(PlanNumber))
            {
                CommandCenter = false;
            }
            else
            {
                CommandCenter = true;
            }
        }

        #region Commands
        private IMvxAsyncCommand _checkNumberCommand;
        public IMvxAsyncCommand CheckNumberCommand
        {
            get
            {
                return _checkNumberCommand ?? (_checkNumberCommand = new MvxAsyncCommand(CheckNumberAsync));
            }
        }

        /// <summary>
        /// If validation fails, nothing happens, so an empty Number never reaches the service.
        /// </summary>
        async Task CheckNumberAsync()
        {
            if (Validate())
            {
                IsBusy = true;

                try
                {
                    // The field name "Service ID" tells the service how to read Number. The
                    // caller's class name is passed along with it.
                    var entitlement = await IssueManager.GetServiceEntitlementAsync("Service ID", Number, nameof(LogAnIssueLandingViewModel));

                    // The check lowercases the status first, so "NotEntitled" and "notentitled"
                    // both go to the failure modal, while any other status, such as "Entitled",
                    // goes on.
                    if (entitlement.payload.serviceEntitlement.entitlementSummary.EntitlementStatus.ToLower() != "notentitled")
                    {
                        ShowViewModel<LogAnIssueExistingIssuesViewModel>(new
                        {
                            number = Number,
                            serviceEntitled = entitlement.payload.serviceEntitlement.entitlementSummary.EntitlementStatus,
                            serviceDescription = entitlement.payload.serviceEntitlement.entitlementSummary.ServiceDescription
                        });
                    }
                    else
                    {
                        ShowViewModel<LogAnIssueFailModalViewModel>(this);
                    }
                }
                catch (NotConnectedException)
                {
                    ShowNotConnectedModalPopup();
                }
                catch (NotLoggedInException)
                {
                    // An expired session runs the shared login command instead of showing a popup.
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
                    // This runs in finally so the busy indicator clears after a success and after
                    // every caught error.
                    IsBusy = false;
                }
            }
        }
        #endregion

        #region Properties
        private string _number;

        public string Number
        {
            get { return _number; }
            set
            {
                // The error for Number is checked again only when the value really changes, so the
                // required-field message updates as the user types.
                if (SetProperty(ref _number, value))
                {
                    SetError(() => Number);
                }
            }
        }

        private bool _commandCenter;

        public bool CommandCenter
        {
            get { return _commandCenter; }
            set
            {
                SetProperty(ref _commandCenter, value);
            }
        }
        public bool LoggedIn
        {
            // The value is worked out fresh on each read and raises no change notification, so a
            // binding sees a new value only when it reads again.
            get { return Utilities.IsLoggedIn(); }
        }
        #endregion

        #region Validation
        protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => Number, "Your problematic number please.");
        }
        #endregion
    }
}
