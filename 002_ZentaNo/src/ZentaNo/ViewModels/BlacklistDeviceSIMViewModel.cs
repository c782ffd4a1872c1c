/*
 * Collects a request to blacklist a device, a SIM, or both, and opens one support case for each
 * ticked option through the case manager. Init seeds SimNumber from the plan number. The form
 * fields are bound properties checked by the rules in ConfigureValidation. DoBlacklistingAsync
 * validates first, then creates the device case before the SIM case, and shows the returned case
 * references in one popup. Failures are turned into popups by exception type, and IsBusy is
 * cleared on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class BlacklistDeviceSIMViewModel : MyProductsBaseViewModel
    {
        public BlacklistDeviceSIMViewModel(ICaseManager caseManager)
        {
            // Each reason's Title and Tag are passed unchanged into the created case as the reason
            // text and reason code.
            _blacklistReasons = new List<DropDownItem>
            {
                new DropDownItem{Title = "Lost", Tag = "1"},
                new DropDownItem{Title = "Stolen", Tag = "2"},
                new DropDownItem{Title = "Damaged", Tag = "3"}
            };

            this.Title = "Blacklist Devices";
            CaseManager = caseManager;
        }

        public override string GoogleAnalyticsTitle { get { return "Blacklist Device | Manage"; } }

        protected ICaseManager CaseManager { get; }

        /// <summary>
        /// Wrapping the assignment in SuppressValidation keeps the pre-filled SIM number from
        /// firing validation on a form the user has not touched yet.
        /// </summary>
        public async void Init()
        {
            using (Validator.SuppressValidation())
            {
                SimNumber = PlanNumber;
            }
        }

        private List<DropDownItem> _blacklistReasons;
        public List<DropDownItem> BlacklistReasons
        {
            get { return _blacklistReasons; }
            set { SetProperty(ref _blacklistReasons, value); }
        }

        private DropDownItem _selectedBlacklistReason;
        public DropDownItem SelectedBlacklistReason
        {
            get { return _selectedBlacklistReason; }
            set { SetProperty(ref _selectedBlacklistReason, value); }
        }

        private bool _blacklistSim;
        public bool BlacklistSim
        {
            get { return _blacklistSim; }
            set { SetProperty(ref _blacklistSim, value); }
        }

        private bool _blacklistDevice;
        public bool BlacklistDevice
        {
            get { return _blacklistDevice; }
            set { SetProperty(ref _blacklistDevice, value); }
        }

        /// <summary>
        /// True when at least one of the two options is ticked; the validation rule on this
        /// property rejects a form with neither.
        /// </summary>
        public bool BlacklistSelected
        {
            get { return BlacklistDevice || BlacklistSim; }
        }

        private string _simNumber;
        public string SimNumber
        {
            get { return _simNumber; }
            set { SetProperty(ref _simNumber, value); }
        }

        private string _contactNumber;
        public string ContactNumber
        {
            get { return _contactNumber; }
            set { SetProperty(ref _contactNumber, value); }
        }

        private string _contactEmail;
        public string ContactEmail
        {
            get { return _contactEmail; }
            set { SetProperty(ref _contactEmail, value); }
        }

        private string _imeiNumber;
        public string IMEINumber
        {
            get { return _imeiNumber; }
            set { SetProperty(ref _imeiNumber, value); }
        }

        private string _additionalInfo;
        public string AdditionalInfo
        {
            get { return _additionalInfo; }
            set { SetProperty(ref _additionalInfo, value); }
        }

        private bool _requiresSimSwap;
        public bool RequiresSimSwap
        {
            get { return _requiresSimSwap; }
            set { SetProperty(ref _requiresSimSwap, value); }
        }

        #region COMMANDS

        private IMvxAsyncCommand _blackListCommand;
        public IMvxAsyncCommand BlackListCommand
        {
            // Created on first access and cached, so every binding shares one command instance.
            get { return _blackListCommand ?? (_blackListCommand = new MvxAsyncCommand(DoBlacklistingAsync)); }
        }

        /// <summary>
        /// Runs validation, then makes up to two case calls in sequence, device first and then SIM.
        /// If the device case succeeds and the SIM call throws, the device case already exists and
        /// only the error popup is shown.
        /// </summary>
        private async Task DoBlacklistingAsync()
        {
            try
            {
                IsBusy = true;
                // Validate applies every rule added in ConfigureValidation; when it returns false
                // nothing is sent and no popup is raised here.
                var validToContinue = Validate();
                if (validToContinue)
                {
                    string responseSIM = null;
                    string responseDevice = null;

                    if (BlacklistDevice)
                    {
                        // The contact line adds " or " and the email only when ContactEmail is
                        // non-empty. With number N and no email it reads "Please contact the
                        // customer on N". Missing additional info or IMEI is sent as "N/A".
                        responseDevice = await CaseManager.CreateCaseAsync(CaseType.BlacklistHandset, ContactId, AccountSource, "BlacklistDeviceSIMViewModel", SelectedBlacklistReason.Title,
                            SelectedBlacklistReason.Tag,
                            "Additional Info: " + (AdditionalInfo ?? "N/A"),
                            "IMEI Number: " + (IMEINumber ?? "N/A"),
                            "Service no " + PlanNumber,
                            "Please contact the customer on " + ContactNumber + (!string.IsNullOrEmpty(ContactEmail) ? " or " + ContactEmail : ""));
                    }

                    if (BlacklistSim)
                    {
                        // Uses the same reason, contact line and plan number as the device case,
                        // but sends the SIM number instead of the IMEI.
                        responseSIM = await CaseManager.CreateCaseAsync(CaseType.BlacklistSIM, ContactId, AccountSource, "BlacklistDeviceSIMViewModel", SelectedBlacklistReason.Title,
                            SelectedBlacklistReason.Tag,
                            "Additional Info: " + (AdditionalInfo ?? "N/A"),
                            "SIM Number: " + (SimNumber ?? "N/A"),
                            "Service no " + PlanNumber,
                            "Please contact the customer on " + ContactNumber + (!string.IsNullOrEmpty(ContactEmail) ? " or " + ContactEmail : ""));
                    }

                    if (BlacklistSim || BlacklistDevice)
                    {
                        // BuildSuccessMessage receives a null for any option that was not ticked,
                        // so only the ticked cases are listed.
                        InvokeOnMainThread(() => ShowModalPopup("Success", BuildSuccessMessage(responseSIM, responseDevice)));
                    }
                    else
                    {
                        InvokeOnMainThread(() => ShowModalPopup("Action Required", "Please select a blacklist option"));
                    }
                }
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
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

        /// <summary>
        /// Joins the two case references, SIM first. With both set to A and B the result is
        /// "Blacklist SIM create case: 'A'", a newline, then "Blacklist Device create case: 'B'".
        /// With only the device reference there is no leading newline, and with neither the result
        /// is an empty string.
        /// </summary>
        private string BuildSuccessMessage(string responseSIM, string responseDevice)
        {
            var sb = new StringBuilder();

            if (!string.IsNullOrEmpty(responseSIM))
                sb.Append("Blacklist SIM create case: '").Append(responseSIM).Append("'");

            // The newline is added only when a SIM line was written, so a device-only message does
            // not start with a blank line.
            if (sb.Length > 0)
                sb.AppendLine();

            if (!string.IsNullOrEmpty(responseDevice))
                sb.Append("Blacklist Device create case: '").Append(responseDevice).Append("'");

            return sb.ToString();
        }
        #endregion

        protected override void ConfigureValidation()
        {
            // A reason passes only when one is chosen and its Id differs from
            // DropDownItem.DEFAULT_VALUE_ID.
            Validator.AddRule(() => SelectedBlacklistReason,
                () => RuleResult.Assert(SelectedBlacklistReason != null && SelectedBlacklistReason.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a reason for blacklisting."));

            Validator.AddRule(() => BlacklistSelected,
                () => RuleResult.Assert(BlacklistSelected, "Please select a blacklist option."));

            Validator.AddRequiredRule(() => ContactNumber, "How can we get hold of you");
            // An empty number passes this format rule so that the required rule above is the only
            // message shown for a blank field.
            Validator.AddRule(() => ContactNumber,
                () => RuleResult.Assert(string.IsNullOrEmpty(ContactNumber) || MobileNumberValidator.FormatIsValid(ContactNumber), "Contact number format incorrect"));

            // Email is optional: an empty value passes, and a non-empty value must match
            // EmailValidator's format.
            Validator.AddRule(() => ContactEmail,
                () => RuleResult.Assert(string.IsNullOrEmpty(ContactEmail) || EmailValidator.FormatIsValid(ContactEmail), "Email format incorrect"));

        }
    }
}
