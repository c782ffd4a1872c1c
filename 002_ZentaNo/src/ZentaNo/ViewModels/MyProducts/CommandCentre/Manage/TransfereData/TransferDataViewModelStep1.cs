/*
 * Collects and validates the recipient mobile number for a data transfer before moving on to
 * TransferDataViewModel. Navigation calls Init, which stores the product. TransferCommand calls
 * pass, which runs the rules from ConfigureValidation. Only when they succeed does it navigate,
 * using the stored product's plan number and the entered recipient number.
 */
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using System.Collections.ObjectModel;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData
{
    public class TransferDataViewModelStep1 : MyProductsBaseViewModel
    {
        public string TermsAndConditionsUrl => Constants.TermsAndConditionsUrl;

        public string FilterText;

        public override string GoogleAnalyticsTitle => "Transfer Data Bundles | Manage";

        private string _mobileNumber;

        private ObservableCollection<BundleTypeDropDownModel> _dataBundleTypes = new ObservableCollection<BundleTypeDropDownModel>();

        /// <summary>
        /// Assigned only in Init. pass reads PlanNumber from it, so Init must have run before
        /// TransferCommand is executed.
        /// </summary>
        public ProductBaseNavigation _productDetail { get; set; }

        protected IProductsManager ProductsManager { get; set; }

        private bool _filterToFreemeBundles;
        private BundleDropDownModel _selectedDataBundle;
        private DropDownItem _selectedTransferAmounts;
        private DropDownItem _selectedTransferAmount;
       
        public TransferDataViewModelStep1(IProductsManager productsManager)
        {
            Title = "Transfer Data";
            ProductsManager = productsManager;
        }

        public string MobileNumber
        {
            get { return _mobileNumber; }
            set
            {
                // SetProperty returns true only when the value actually changes, so re-entering
                // the same number leaves any shown error as it is.
                if (SetProperty(ref _mobileNumber, value))
                {
                    SetError(() => MobileNumber, false);
                }
            }
        }

        /// <summary>
        /// Receives the navigation parameter and only stores it; nothing is awaited.
        /// </summary>
        public async void Init(ProductBaseNavigation product)
        {
            _productDetail = product;
        }

        /// <summary>
        /// If validation fails, nothing happens and the user stays on this screen. On success, the
        /// anonymous object carries hostNumber and recepientnumber to TransferDataViewModel.
        /// </summary>
        public void pass()
        {
            if (Validate())
            {
                ShowViewModel<TransferDataViewModel>(new { hostNumber = _productDetail.PlanNumber, recepientnumber = MobileNumber });
            }
        }

        public bool FilterToFreemeBundles
        {
            get { return _filterToFreemeBundles; }
            set { SetProperty(ref _filterToFreemeBundles, value); }
        }

        public ObservableCollection<BundleTypeDropDownModel> DataBundleTypes
        {
            get { return _dataBundleTypes; }
            set { SetProperty(ref _dataBundleTypes, value); }
        }

        public BundleDropDownModel SelectedDataBundle
        {
            get { return _selectedDataBundle; }
            set { SetProperty(ref _selectedDataBundle, value); }
        }

        public DropDownItem SelectedTransferAmounts
        {
            get { return _selectedTransferAmounts; }
            set { SetProperty(ref _selectedTransferAmounts, value); }
        }

        public DropDownItem SelectedTransferAmount
        {
            get { return _selectedTransferAmount; }
            set { SetProperty(ref _selectedTransferAmount, value); }
        }

        private IMvxCommand _TransferCommand;
        public IMvxCommand TransferCommand => _TransferCommand ?? (_TransferCommand = new MvxCommand(() => pass()));

        /// <summary>
        /// The required rule rejects an empty number. The second rule asserts
        /// MobileNumberValidator.FormatIsValid, and each rule reports its own message.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRequiredRule(() => MobileNumber, "Mobile Number can't be empty");
            Validator.AddRule(() => MobileNumber,
                () =>
                {
                    return RuleResult.Assert(
                        MobileNumberValidator.FormatIsValid(MobileNumber),
                        "Mobile Number format incorrect");
                });
        }
    }
}
