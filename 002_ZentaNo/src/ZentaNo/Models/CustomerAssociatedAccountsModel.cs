/*
 * Bindable description of one account linked to a customer: user and customer identity, billing
 * account number, name and status, display name, role, service details and CRM identifiers. Every
 * property is backed by a private field and set through SetProperty, which raises PropertyChanged
 * only on a real change, so bound views refresh per field. Apart from the numeric UserId and the
 * Hidden flag, every value, including indicators and dates, is stored as raw text with no parsing
 * or validation.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class CustomerAssociatedAccountsModel : MvxViewModel
    {
        /// <summary>
        /// The only numeric identifier in the type; it is 0 until assigned.
        /// </summary>
        private long _userId;

        public long UserId
        {
            get { return _userId; }
            set { SetProperty(ref _userId, value); }
        }

        private string _username;

        public string Username
        {
            get { return _username; }
            set { SetProperty(ref _username, value); }
        }

        private string _documentNumber;

        public string DocumentNumber
        {
            get { return _documentNumber; }
            set { SetProperty(ref _documentNumber, value); }
        }

        private string _customerName;

        public string CustomerName
        {
            get { return _customerName; }
            set { SetProperty(ref _customerName, value); }
        }

        private string _customerType;

        public string CustomerType
        {
            get { return _customerType; }
            set { SetProperty(ref _customerType, value); }
        }

        private string _customerSubType;

        public string CustomerSubType
        {
            get { return _customerSubType; }
            set { SetProperty(ref _customerSubType, value); }
        }

        private string _crmFinancialAccountID;

        public string CRMFinancialAccountID
        {
            get { return _crmFinancialAccountID; }
            set { SetProperty(ref _crmFinancialAccountID, value); }
        }

        /// <summary>
        /// BanNumber, BanName, BanDescription and BanStatus are independent strings; none is
        /// derived from another.
        /// </summary>
        private string _banNumber;

        public string BanNumber
        {
            get { return _banNumber; }
            set { SetProperty(ref _banNumber, value); }
        }

        private string _banName;

        public string BanName
        {
            get { return _banName; }
            set { SetProperty(ref _banName, value); }
        }

        private string _banDescription;

        public string BanDescription
        {
            get { return _banDescription; }
            set { SetProperty(ref _banDescription, value); }
        }

        private string _source;

        public string Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value); }
        }

        private string _domainIndicator;

        public string DomainIndicator
        {
            get { return _domainIndicator; }
            set { SetProperty(ref _domainIndicator, value); }
        }

        /// <summary>
        /// Display name held separately from CustomerName and BanName; nothing here falls back to
        /// either when it is null.
        /// </summary>
        private string _friendlyName;

        public string FriendlyName
        {
            get { return _friendlyName; }
            set { SetProperty(ref _friendlyName, value); }
        }

        /// <summary>
        /// The only boolean here. It is false by default, so an account is not hidden unless this
        /// is explicitly set.
        /// </summary>
        private bool _hidden;

        public bool Hidden
        {
            get { return _hidden; }
            set { SetProperty(ref _hidden, value); }
        }

        private string _banStatus;

        public string BanStatus
        {
            get { return _banStatus; }
            set { SetProperty(ref _banStatus, value); }
        }

        private string _role;

        public string Role
        {
            get { return _role; }
            set { SetProperty(ref _role, value); }
        }

        /// <summary>
        /// Kept as a string rather than a bool, so its values are whatever the source sends;
        /// nothing here interprets them.
        /// </summary>
        private string _customerApprovalRequired;

        public string CustomerApprovalRequired
        {
            get { return _customerApprovalRequired; }
            set { SetProperty(ref _customerApprovalRequired, value); }
        }

        private string _serviceId;

        public string ServiceId
        {
            get { return _serviceId; }
            set { SetProperty(ref _serviceId, value); }
        }

        private string _crmContactId;

        public string CRMContactId
        {
            get { return _crmContactId; }
            set { SetProperty(ref _crmContactId, value); }
        }

        /// <summary>
        /// Date carried as unparsed text; its format and time zone are not checked here.
        /// </summary>
        private string _fnCrmDateUpdated;

        public string FnCrmDateUpdated
        {
            get { return _fnCrmDateUpdated; }
            set { SetProperty(ref _fnCrmDateUpdated, value); }
        }

        private string _preferenceId;

        public string PreferenceId
        {
            get { return _preferenceId; }
            set { SetProperty(ref _preferenceId, value); }
        }

        /// <summary>
        /// Pay type as free text; it is not mapped to any enumeration here.
        /// </summary>
        private string _payType;

        public string PayType
        {
            get { return _payType; }
            set { SetProperty(ref _payType, value); }
        }

        /// <summary>
        /// Indicator kept as text, like CustomerApprovalRequired; no conversion happens here.
        /// </summary>
        private string _billedOnCMSS;

        public string BilledOnCMSS
        {
            get { return _billedOnCMSS; }
            set { SetProperty(ref _billedOnCMSS, value); }
        }

        /// <summary>
        /// ServiceNumber and ServiceId are separate fields; neither is filled from the other.
        /// </summary>
        private string _serviceNumber;

        public string ServiceNumber
        {
            get { return _serviceNumber; }
            set { SetProperty(ref _serviceNumber, value); }
        }
    }
}
