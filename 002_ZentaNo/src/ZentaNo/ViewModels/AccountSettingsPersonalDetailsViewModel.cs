using System;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using ZentaNo.Enumerations;
using ZentaNo.Managers;
using Newtonsoft.Json;

namespace ZentaNo.ViewModels
{
    public class AccountSettingsPersonalDetailsViewModel : BaseViewModel
    {
        #region --- private ---

        /// <summary>
        /// The deserialised details are kept so the change request can forward them unchanged.
        /// </summary>
        Dictionary<string, string> _details;
        MvxCommand _requestChangeCommand;

        #endregion

        public AccountSettingsPersonalDetailsViewModel(ICaseManager caseManager, IBillingManager billingManager)
        {
            Title = "Personal Details";
            CaseManager = caseManager;
            BillingManager = billingManager;
        }

        public void Init(string tabData, string accountNumber, string accountTitle)
        {
            // tabData must be a JSON object of strings with the keys title, firstname, lastname
            // and idnumber. A missing key throws KeyNotFoundException from the indexer.
            _details = JsonConvert.DeserializeObject<Dictionary<string, string>>(tabData);
            ProfileTitle = _details["title"];
            FirstName = _details["firstname"];
            LastName = _details["lastname"];
            // The six characters from index 4 are masked, e.g. "1234567890123" gives
            // "1234######123". Replace swaps every occurrence of those six characters, so a repeat
            // elsewhere in the number is masked as well.
            try
            {
                var firstIdSix = _details["idnumber"].Substring(4, 6);
                IdNumber = _details["idnumber"].Replace(firstIdSix, "######");
            }
            catch (Exception)
            {
                // An idnumber shorter than ten characters makes Substring throw, and a null one
                // fails at Substring. Either way the value is shown as stored.
                IdNumber = _details["idnumber"];
            }
            AccountNumber = accountNumber;
            AccountTitle = accountTitle;
        }

        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Personal Details | Account Settings";
            }
        }




        /// <summary>
        /// Gets the case manager.
        /// </summary>
        /// <value>The case manager.</value>
        protected ICaseManager CaseManager { get; private set; }

        /// <summary>
        /// Gets the billing manager.
        /// </summary>
        /// <value>The billing manager.</value>
        protected IBillingManager BillingManager { get; private set; }






        string accountTitle;
        /// <summary>
        /// Gets or sets the account title.
        /// </summary>
        /// <value>The account title.</value>
        public string AccountTitle
        {
            get { return accountTitle; }
            set { SetProperty(ref accountTitle, value); }
        }
        string accountNumber;

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>The account number.</value>
        public string AccountNumber
        {
            get { return accountNumber; }
            set { SetProperty(ref accountNumber, value); }
        }
        string firstName;

        /// <summary>
        /// Gets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName
        {
            get { return firstName; }
            set { SetProperty(ref firstName, value); }
        }

        string lastName;

        /// <summary>
        /// Gets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName
        {
            get { return lastName; }
            set { SetProperty(ref lastName, value); }
        }

        string idNumber;
        /// <summary>
        /// Gets the id number.
        /// </summary>
        /// <value>The id number.</value>
        public string IdNumber
        {
            get { return idNumber; }
            set { SetProperty(ref idNumber, value); }
        }

        string profileTitle;

        /// <summary>
        /// Gets or sets the profile title.
        /// </summary>
        /// <value>The profile title.</value>
        public string ProfileTitle
        {
            get { return profileTitle; }
            set { SetProperty(ref profileTitle, value); }
        }

        /// <summary>
        /// Gets the personal details request change command.
        /// </summary>
        /// <value>The request change command.</value>
        public IMvxCommand RequestChangeCommand
        {
            get
            {
                // The dictionary is sent as deserialised, so tabData carries the idnumber as
                // stored, not the masked IdNumber.
                return _requestChangeCommand ?? (_requestChangeCommand = new MvxCommand(() => ShowViewModel<AccountSettingsCaseContactViewModel>(new { previousTab = AccountSettingsTab.PersonalDetails, tabData = JsonConvert.SerializeObject(_details), accountNumber = AccountNumber, accountTitle = AccountTitle, caseType = CaseType.UpdateCRMCustomerDetails, caseString = "Request for a personal details change." })));
            }
        }
    }
}
