/*
 * Presents one product's usage details. Init takes a navigation object and deserializes its
 * balances from JSON. It then converts the total and remaining amounts into display units through
 * the data size formatter and copies the other fields onto bindable properties. The remaining
 * amount drives a percentage used for display. Editing the friendly name marks it as changed, so
 * SavePlanNameAsync knows to validate it and send it through the products manager. Commands
 * navigate to the personal dashboard or back to the products list.
 */
using System;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using MvvmValidation;
using ZentaNo.Enumerations;
using ZentaNo.Interfaces;
using Newtonsoft.Json;
using ZentaNo.Responses;
using ZentaNo.Navigation;
using ZentaNo.Helpers;
using System.Collections.ObjectModel;

namespace ZentaNo.ViewModels
{
    public class MyProductDetailViewModel : MyProductsBaseViewModel, IIsUnlimited
    {
        public override string GoogleAnalyticsTitle
        {
            get
            {
                return "Product Item Details";
            }
        }


        protected IProductsManager ProductsManager { get; }

        protected IDataSizeFormatter DataSizeFormatter { get; }

        public MyProductDetailViewModel(IProductsManager productsManager, IDataSizeFormatter dataSizeFormatter)        
        {
            ProductsManager = productsManager;
            DataSizeFormatter = dataSizeFormatter;
        }

        /// <summary>
        /// The Measure comparisons ignore case through ToUpper. Because of the null-conditional, a
        /// null Measure skips both unit branches and falls through to copying the raw values.
        /// </summary>
        public async void Init(ProductDetailNavigation productDetail)
        {
            Balances = JsonConvert.DeserializeObject<ObservableCollection<GetBalanceResponse.Balance>>(productDetail.BalancesSerialized);

            // When nobody is logged in, the profile is not read and UserName becomes an empty
            // string.
            if (Utilities.IsLoggedIn())
            {
                var profile = SettingsManager.GetProfile();
                UserName = profile.FirstName;
            }
            else
            {
                UserName = string.Empty;
            }


            // Minutes or seconds are formatted to two decimals, and afterwards the measure is
            // reported as MINUTES whichever of the two came in. In every branch TotalAmount is
            // assigned before RemainingAmount, so the percentage notification raised by
            // RemainingAmount is computed against the new total.
            if (productDetail.Measure?.ToUpper() == "MINUTES" || productDetail.Measure?.ToUpper() == "SECONDS")
            {
                TotalAmount = DataSizeFormatter.GetFormattedMinutesAndSeconds(productDetail.TotalAmount, productDetail.Measure, 2);
                RemainingAmount = DataSizeFormatter.GetFormattedMinutesAndSeconds(productDetail.RemainingAmount, productDetail.Measure.ToUpper(), 2);
                Measure = "MINUTES";
            }
            else if (productDetail.Measure?.ToUpper() == "BYTES")
            {
                // The unit is chosen from the remaining amount and then passed as the maximum for
                // both values. Total and remaining therefore appear in the same unit, with one
                // decimal place.
                var unit = DataSizeFormatter.GetLargestUnitOfMeasurement(productDetail.RemainingAmount);

                Measure = unit.ToString();
                TotalAmount = DataSizeFormatter.GetFormattedDataSize(productDetail.TotalAmount, decimalPlaces: 1, maxEndingSize: unit);
                RemainingAmount = DataSizeFormatter.GetFormattedDataSize(productDetail.RemainingAmount, decimalPlaces: 1, maxEndingSize: unit);
            }
            else
            {
                TotalAmount = productDetail.TotalAmount;
                RemainingAmount = productDetail.RemainingAmount;
                Measure = productDetail.Measure;
            }

            ExpiryDate = productDetail.ExpiryDate;
            Count = productDetail.Count;
            MobileProductsCount = productDetail.MobileProductsCount;
            HomeProductsCount = productDetail.HomeProductsCount;
            IsUnlimited = productDetail.IsUnlimited;
            HasNoResources = productDetail.HasNoFreeResources;
            // Writing the backing field instead of the property skips the setter's side effects.
            // The loaded name neither clears validation errors nor sets HasFriendlyNameChanged,
            // and no change notification is raised for it.
            _productFriendlyName = productDetail.FriendlyName;
        }

        int _count;
        public int Count
        {
            get { return  _count; }
            set { SetProperty(ref _count, value); }
        }

        string _measure;
        public string Measure
        {
            get { return _measure; }
            set { SetProperty(ref _measure, value); }
        }

        bool _isUnlimited;
        public bool IsUnlimited
        {
            get { return _isUnlimited; }
            set { SetProperty(ref _isUnlimited, value); } 
        }

        bool _hasNoResources;
        public bool HasNoResources
        {
            get { return  _hasNoResources; }
            set { SetProperty(ref _hasNoResources, value); }
        }

        string _userName;
        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        double _remainingMinutes;
        public double RemainingAmount
        {
            get { return _remainingMinutes; }
            set
            {
                // SetProperty returns true only when the value actually changed, and only then is
                // the derived percentage refreshed.
                if (SetProperty(ref _remainingMinutes, value))
                    RaisePropertyChanged(() => RemainingMinutesPercentage);
            }
        }

        double _totalAmount;
        public double TotalAmount
        {
            get { return _totalAmount; }
            set { SetProperty(ref _totalAmount, value); }
        }


  
        DateTime _expiryDate;
        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set { SetProperty(ref _expiryDate, value); }
        }
        int _itemID;
        public int ItemID
        {
            get { return _itemID; }
            set { SetProperty(ref _itemID, value); }
        }

        bool _hasFriendlyNameChanged;
        public bool HasFriendlyNameChanged
        {
            get { return _hasFriendlyNameChanged; }
            set { SetProperty(ref _hasFriendlyNameChanged, value); }
        }

        string _productFriendlyName;
        public string ProductFriendlyName
        {
            get { return _productFriendlyName; }
            set
            {
                // A real change clears any error on this field and flags the name as edited.
                // Assigning the same text again does neither.
                if (SetProperty(ref _productFriendlyName, value))
                {
                    SetError(()=>ProductFriendlyName, false);
                    HasFriendlyNameChanged = true;
                }   
            }
        }

        BillItemStatus _status;
        public BillItemStatus Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }

        int _amount;
        public int Amount
        {
            get { return _amount; }
            set { SetProperty(ref _amount, value); }
        }

        /// <summary>
        /// Unlimited products report 100. Otherwise the ratio is floored: 999 remaining of 1000
        /// gives 99.9 and shows as 99, and 250 of 1000 gives 25.
        /// </summary>
        public int RemainingMinutesPercentage
        {
            get
            {
                if (IsUnlimited)
                    return 100;

                return (int)Math.Floor((RemainingAmount / TotalAmount) * 100);
            }
        }

        ObservableCollection<GetBalanceResponse.Balance> _balances;
        public ObservableCollection<GetBalanceResponse.Balance> Balances
        {
            get { return _balances; }
            set { SetProperty(ref _balances, value); }
        }

        IMvxCommand _personalDetailsCommand;
        public IMvxCommand PersonalDetailsCommand
        {
            get
            {
                // The command is built once and that instance is reused. The navigation object is
                // created only when the command runs, so it carries whatever ProductFriendlyName
                // holds at that moment.
                return _personalDetailsCommand ?? (_personalDetailsCommand = new MvxCommand(()
                                                                                            => ShowViewModel<PersonalDashboardContainerViewModel>(CreateProductDashboardNavigation(ProductFriendlyName))));
            }
        }

        IMvxAsyncCommand _savePlanNameCommand;
        public IMvxAsyncCommand SavePlanNameCommand
        {
            get
            {
                return _savePlanNameCommand ?? (_savePlanNameCommand = new MvxAsyncCommand(SavePlanNameAsync));
            }
        }

        /// <summary>
        /// Does nothing unless the name was edited. When Validate passes, it sends the name for
        /// PlanNumber, then copies it into FriendlyName and clears the edited flag. If the call
        /// throws, the flag stays set, so a later save sends the name again. The finally block
        /// clears IsBusy on every path, including a failed validation that never set it.
        /// </summary>
        public async System.Threading.Tasks.Task SavePlanNameAsync()
        {
            if (HasFriendlyNameChanged)
            {
                try
                {
                    if (Validate())
                    {
                        IsBusy = true;

                        await ProductsManager.UpdateAccountServiceFriendlyNameAsync("serviceNumber", PlanNumber, ProductFriendlyName, "MyProductDetailViewModel").ConfigureAwait(false);
                        FriendlyName = ProductFriendlyName;
                        HasFriendlyNameChanged = false;
                    }

                }
			    catch (Exceptions.NotConnectedException)
			    {
				    ShowNotConnectedModalPopup();
			    }
                catch (Exceptions.NotLoggedInException)
			    {
                    LoginSessionExpiredCommand.Execute();
			    }
			    catch (Exceptions.WebServiceException ex)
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
        }

        IMvxCommand _refreshProductsViewModelCommand;
        public IMvxCommand RefreshProductsViewModelCommand
        {
            get
            {
                return _refreshProductsViewModelCommand ?? (_refreshProductsViewModelCommand = new MvxCommand(() => ShowViewModel<MyProductsViewModel>()));
            }
        }

        protected override void ConfigureValidation()
        {
            // Validate in SavePlanNameAsync checks the rule added here and reports the given
            // message when PlanName is empty.
            Validator.AddRequiredRule(() => PlanName, "Plan name can't be empty");
        }
    }
}
