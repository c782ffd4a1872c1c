/*
 * A bindable bill entry holding identifiers, status, amount and account details for one bill item.
 * Its display title and status text are derived from other fields. Init copies a fixed subset of
 * fields from another instance. Each property setter goes through SetProperty, and Status also
 * raises a notification for FriendlyStatus.
 */
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.Responses;
using static ZentaNo.Responses.GetCustomerAssociatedServicesResponse;

namespace ZentaNo.ViewModels
{
    public class MyBillItemViewModel : MvxViewModel
    {
        #region Init

        private int _itemID;
        private string _serviceId;
        private string _title;
        private BillItemStatus _status;
        private string _banOrCrmFaId;
        private double _amount;
        private string _banNumber;
        private string _source;
        private string _contactId;
        private string _domainIndicator;
        private AccountType _accountType;
        private string _planName;
        private ProductType _productType;
        private bool _isMobile;

        /// <summary>
        /// Copies ten fields only. AccountType, PlanName, ProductType, IsMobileType,
        /// AssociatedServiceList and AccountBalance keep their current values. Title is read
        /// through its getter, so when the source's title is empty this instance stores the
        /// source's BanOrCrmFaId as its own title.
        /// </summary>
        public void Init(MyBillItemViewModel billItemViewModel)
        {
            this.ItemID = billItemViewModel.ItemID;
            this.Status = billItemViewModel.Status;
            this.Title = billItemViewModel.Title;
            this.Amount = billItemViewModel.Amount;
            this.BanOrCrmFaId = billItemViewModel.BanOrCrmFaId;

            this.Source = billItemViewModel.Source;
            this.BanNumber = billItemViewModel.BanNumber;
            this.ContactId = billItemViewModel.ContactId;
            this.DomainIndicator = billItemViewModel.DomainIndicator;
            this.ServiceId = billItemViewModel.ServiceId;
        }
        #endregion

        #region Property

        /// <summary>
        /// These two are plain auto-properties, so assigning them raises no change notification,
        /// unlike the properties below.
        /// </summary>
        public List<AssociatedServices> AssociatedServiceList { get; set; }
        public AccountBalance AccountBalance { get; set; }

        public int ItemID
        {
            get { return _itemID; }
            set { SetProperty(ref _itemID, value); }
        }

        public string ServiceId
        {
            get { return _serviceId; }
            set { SetProperty(ref _serviceId, value); }
        }

        public string Title
        {
            // Falls back to BanOrCrmFaId when no title is set. With _title null or empty and
            // BanOrCrmFaId "X1", Title returns "X1".
            get { return string.IsNullOrEmpty(_title) ? _banOrCrmFaId : _title; }
            set { SetProperty(ref _title, value); }
        }

        public BillItemStatus Status
        {
            get { return _status; }
            set
            {
                // FriendlyStatus has no backing field, so its notification is raised here, and
                // only when Status actually changed.
                if (SetProperty(ref _status, value))
                {
                    RaisePropertyChanged(() => FriendlyStatus);
                }
            }
        }

        public string FriendlyStatus
        {
            // The text is EnumHelper's description of the current Status, so it always follows
            // Status.
            get { return EnumHelper<BillItemStatus>.GetDescription(Status); }
        }

        public string BanOrCrmFaId
        {
            get { return _banOrCrmFaId; }
            set { SetProperty(ref _banOrCrmFaId, value); }
        }

        public double Amount
        {
            get { return _amount; }
            set { SetProperty(ref _amount, value); }
        }

        public string BanNumber
        {
            get { return _banNumber; }
            set { SetProperty(ref _banNumber, value); }
        }

        public string Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value); }
        }

        public string ContactId
        {
            get { return _contactId; }
            set { SetProperty(ref _contactId, value); }
        }

        public string DomainIndicator
        {
            get { return _domainIndicator; }
            set { SetProperty(ref _domainIndicator, value); }
        }

        public AccountType AccountType
        {
            get { return _accountType; }
            set { SetProperty(ref _accountType, value); }
        }

        public string PlanName
        {
            get { return _planName; }
            set { SetProperty(ref _planName, value); }
        }

        public ProductType ProductType
        {
            get { return _productType; }
            set { SetProperty(ref _productType, value); }
        }

        public bool IsMobileType
        {
            get { return _isMobile; }
            set { SetProperty(ref _isMobile, value); }
        }

        #endregion
    }
}
