/*
 * Lets the user pick a data bundle type, a bundle within that type and a payment method for one
 * product, then hands off to a confirmation screen or a payment web view. The constructor fills
 * the two payment choices. Init parses the product's eligible-bundle JSON, takes the group whose
 * Name equals the product's ItemName, and turns each non-empty bundle type into a
 * BundleTypeDropDownModel. Choosing a bundle type rebuilds the bundle list and clears the chosen
 * bundle, and choosing a payment method or setting BalanceString recomputes HideBalance.
 * NextCommand runs the rules from ConfigureValidation, sets a bundle-refresh flag in the in-memory
 * cache and navigates according to the payment type.
 */
using Akavache;
using MvvmCross.Core.ViewModels;
using MvvmValidation;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using ZentaNo.Navigation;
using ZentaNo.Responses;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.TopUp
{
    public class GPRSBundlesViewModels : MyProductsBaseViewModel
    {
       
        /// <summary>
        /// Holds the product's ItemName. Init matches the eligible-bundle group on it, and
        /// NextCommand passes it into every bundle purchase request.
        /// </summary>
        public string FilterText;

        /// <summary>
        /// Switches the analytics title between its two texts. Init sets it from the navigation
        /// payload.
        /// </summary>
        private bool _filterToFreemeBundles;
        private IMvxAsyncCommand _nextCommand;
        private ObservableCollection<BundleTypeDropDownModel> _litBundleTypes = new ObservableCollection<BundleTypeDropDownModel>();
        private ObservableCollection<BundleDropDownModel> _litBundles = new ObservableCollection<BundleDropDownModel>();
        private BundleTypeDropDownModel _selectedLITBundleType;
        private BundleDropDownModel _selectedLITBundle;

        private ObservableCollection<BundleTypeDropDownModel> _dataBundleTypes = new ObservableCollection<BundleTypeDropDownModel>();
        private ObservableCollection<BundleDropDownModel> _dataBundles = new ObservableCollection<BundleDropDownModel>();
        /// <summary>
        /// Navigation payload kept from Init; it carries the eligible bundles as a JSON string.
        /// </summary>
        private Navigation.ProductBaseNavigation _productDetail;
        
        private BundleTypeDropDownModel _selectedDataBundleType;
        private BundleDropDownModel _selectedDataBundle;

        private ObservableCollection<PaymentTypeDropDownItem> _paymentMethodTypes;
        private PaymentTypeDropDownItem _selectedPaymentMethodType;

        private string _balanceString;
        /// <summary>
        /// Starts true so the balance stays hidden until the account payment type is chosen with a
        /// non-empty BalanceString.
        /// </summary>
        private bool _hideBalance = true;

        public override string GoogleAnalyticsTitle
        {
            get { return FilterToFreemeBundles? "FreeMe Bundles | Top Up" : "Data Bundles | Top Up"; }
        }

        protected IProductsManager ProductsManager { get; private set; }
        protected IBillingManager BillingManager { get; private set; }

        public GPRSBundlesViewModels(IProductsManager productsManager, IBillingManager billingManager)
        {
            ProductsManager = productsManager;
            BillingManager = billingManager;
            // The payment choices are fixed here: Id 1 charges airtime or the bill, and Id 2 is
            // card. The card label drops "or Debit Card" when SettingsManager.GetONNET() is true.
            PaymentMethodTypes = new ObservableCollection<PaymentTypeDropDownItem>()
            {
                new PaymentTypeDropDownItem()
                {
                    Id = 1,
                    Title = "Airtime/Add to bill",
                    PaymentType = PaymentType.PrirodexAccount
                },
                new PaymentTypeDropDownItem()
                {
                    Id = 2,
                    Title =  SettingsManager.GetONNET() ? "Credit Card" : "Credit Card or Debit Card",
                    PaymentType = PaymentType.CreditCard
                }
            };
        }

        /// <summary>
        /// Receives the navigation parameter. A null product leaves the bundle lists empty and the
        /// titles unset.
        /// </summary>
        public async void Init(Navigation.ProductBaseNavigation product)
        {
            if (product != null)
            {
                _productDetail = product;
                FilterToFreemeBundles = _productDetail.FilterToFreemeBundles;
                Title = _productDetail.ItemName;
                // FilterText must be assigned before the eligible-bundle lookup below, which
                // matches group names against it.
                FilterText = _productDetail.ItemName;
                SubTitle = _productDetail.FilterToFreemeBundles ? "Pay for your data and get Free WhatsApp, BBM and Viber calls, Free SMSs and Free Prirodex mobile and Prirodex landline calls. Bundle expires in 31 days." :
                    "Purchase data bundles using either your mobile airtime, spend limit,credit card or debit card.";
                // EligibleBundles is a JSON array of bundle groups; each group has a Name and
                // BundleTypes, and each type has its own Bundles.
                List<GetEligibleBundlesResponse.BundleType> _eligibleBundles = JsonConvert.DeserializeObject<List<GetEligibleBundlesResponse.BundleType>>(_productDetail.EligibleBundles);
                // A new collection is assigned through the property setter so that bound views are
                // notified that the whole list changed.
                DataBundleTypes = new ObservableCollection<BundleTypeDropDownModel>();
                
                // Only the first group whose Name equals ItemName is used. For example, with
                // groups "A" and "B" and ItemName "B", only B's bundle types are listed.
                foreach (var bundleType in _eligibleBundles.FirstOrDefault(x => x.Name == FilterText).BundleTypes)
                {
                    // Bundle types with no bundles are skipped, so the second drop-down never
                    // opens on an empty list.
                    if (bundleType.Bundles.Count > 0)
                    {
                        // The Id is computed from the count before Add, so the kept types are
                        // numbered 1, 2, 3 in order. A skipped empty type does not use up a
                        // number.
                        BundleTypeDropDownModel btype = new BundleTypeDropDownModel()
                        {
                            Id = DataBundleTypes.Count + 1,
                            Title = bundleType.Name,
                            Bundles = new List<BundleDropDownModel>()
                        };

                        foreach (var item in bundleType.Bundles)
                        {

                            // Each eligible bundle becomes a drop-down entry. Its reference field
                            // is carried as SpCode, and NextCommand later sends SpCode and
                            // BundleName in the purchase request.
                            btype.Bundles.Add(new BundleDropDownModel()
                            {
                                Id = bundleType.Bundles.Count + 1,
                                BundleName = item.ProductName,
                                BundleType = bundleType.Name,
                                Price = item.Price,
                                SpCode = item.HuaweiRef
                            });
                        }


                        DataBundleTypes.Add(btype);
                    }

                    

                }

            }
        }

        /// <summary>
        /// Formats the amount with two decimals under the current culture and puts a negative sign
        /// before the R. For example, description "Balance" with -12.5 gives "Balance: -R12.50",
        /// and 3 gives "Balance: R3.00".
        /// </summary>
        private string FormatBalanceString(string description, double amount)
        {
            if (amount < 0)
            {
                return description + ": -R" + string.Format("{0:N2}", Math.Abs(amount));
            }
            else
            {
                return description + ": R" + string.Format("{0:N2}", amount);
            }
        }

        #region Properties

        public bool FilterToFreemeBundles
        {
            get { return _filterToFreemeBundles; }
            set
            {
                SetProperty(ref _filterToFreemeBundles, value);
            }
        }

        public ObservableCollection<BundleTypeDropDownModel> LITBundleTypes
        {
            get { return _litBundleTypes; }
            set
            {
                SetProperty(ref _litBundleTypes, value);
            }
        }

        /// <summary>
        /// Uses the same cascade as SelectedDataBundleType, but for the LIT lists.
        /// </summary>
        public BundleTypeDropDownModel SelectedLITBundleType
        {
            get { return _selectedLITBundleType; }
            set
            {
                if (SetProperty(ref _selectedLITBundleType, value))
                {
                    LITBundles = new ObservableCollection<BundleDropDownModel>(_selectedLITBundleType.Bundles);

                    SelectedLITBundle = null;
                }
            }
        }

        public ObservableCollection<BundleDropDownModel> LITBundles
        {
            get { return _litBundles; }
            set
            {
                SetProperty(ref _litBundles, value);
            }
        }

        public BundleDropDownModel SelectedLITBundle
        {
            get { return _selectedLITBundle; }
            set
            {
                SetProperty(ref _selectedLITBundle, value);
            }
        }

        public ObservableCollection<BundleTypeDropDownModel> DataBundleTypes
        {
            get { return _dataBundleTypes; }
            set
            {
                SetProperty(ref _dataBundleTypes, value);
            }
        }

        public BundleTypeDropDownModel SelectedDataBundleType
        {
            get { return _selectedDataBundleType; }
            set
            {
                // SetProperty returns true only when the value actually changed, so reselecting
                // the same type keeps the current bundle. A real change copies the type's Bundles
                // into a new collection and clears SelectedDataBundle, so a bundle from the
                // previous type cannot stay selected.
                if (SetProperty(ref _selectedDataBundleType, value))
                {
                    DataBundles = new ObservableCollection<BundleDropDownModel>(_selectedDataBundleType.Bundles);

                    SelectedDataBundle = null;
                }
            }
        }

        public ObservableCollection<BundleDropDownModel> DataBundles
        {
            get { return _dataBundles; }
            set
            {
                SetProperty(ref _dataBundles, value);
            }
        }

        public BundleDropDownModel SelectedDataBundle
        {
            get { return _selectedDataBundle; }
            set
            {
                SetProperty(ref _selectedDataBundle, value);
            }
        }
        //PaymentMethod
        public ObservableCollection<PaymentTypeDropDownItem> PaymentMethodTypes
        {
            get { return _paymentMethodTypes; }
            set
            {
                SetProperty(ref _paymentMethodTypes, value);
            }
        }

        public PaymentTypeDropDownItem SelectedPaymentMethodType
        {
            get { return _selectedPaymentMethodType; }
            set
            {
                SetProperty(ref _selectedPaymentMethodType, value);

                // The balance is shown only for the account payment type with a non-empty
                // BalanceString; the card type always hides it.
                if (value.PaymentType == PaymentType.PrirodexAccount)
                {
                    if (string.IsNullOrEmpty(BalanceString))
                    {
                        HideBalance = true;
                    }
                    else
                    {
                        HideBalance = false;
                    }
                }
                else
                {
                    HideBalance = true;
                }
            }
        }

        public string BalanceString
        {
            get { return _balanceString; }
            set
            {
                SetProperty(ref _balanceString, value);
                // This is the same rule as in SelectedPaymentMethodType, so HideBalance comes out
                // the same whichever of the two is set last. A payment method must already be
                // selected when BalanceString is assigned, because its PaymentType is read here.
                if (SelectedPaymentMethodType.PaymentType == PaymentType.PrirodexAccount)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        HideBalance = true;
                    }
                    else
                    {
                        HideBalance = false;
                    }
                }
                else
                {
                    HideBalance = true;
                }
            }
        }

        public bool HideBalance
        {
            get { return _hideBalance; }
            set
            {
                SetProperty(ref _hideBalance, value);
            }
        }



        #endregion

        #region Commands
        public IMvxAsyncCommand NextCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                return _nextCommand ?? (_nextCommand = new MvxAsyncCommand(async () =>
                   {
                       // If any rule from ConfigureValidation fails, nothing is cached and no
                       // navigation happens.
                       if (Validate())
                       {
                           // Sets the "products:refreshbundles" flag in Akavache's in-memory cache
                           // before leaving this screen. The key must match wherever the flag is
                           // read.
                           await BlobCache.InMemory.InsertObject("products:refreshbundles",true);

                           // Card payments go to ConfirmBundleViewModel with the last request
                           // argument true when GetONNET() is true, and to the payment web view
                           // with false otherwise. Account payments always go to
                           // ConfirmBundleViewModel with false.
                           switch (SelectedPaymentMethodType.PaymentType)
                           {
                               case PaymentType.CreditCard:
                                   if (SettingsManager.GetONNET())
                                   {
                                       ShowViewModel<ConfirmBundleViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(PlanNumber, SelectedDataBundle.SpCode, SelectedDataBundle.BundleName, FilterText, true));
                                   }
                                   else
                                   {
                                       ShowViewModel<PaymentWebViewViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(PlanNumber, SelectedDataBundle.SpCode, SelectedDataBundle.BundleName, FilterText, false));
                                   }
                                   break;
                               case PaymentType.PrirodexAccount:
                                   ShowViewModel<ConfirmBundleViewModel>(PaymentNavigation.CreateBundlePurchaseRequest(PlanNumber, SelectedDataBundle.SpCode, SelectedDataBundle.BundleName, FilterText, false));
                                   break;
                           }


                       }
                   }));
            }
        }

        private IMvxCommand _goBack;
        public IMvxCommand GoBack
        {
            get
            {
                // Asks the presenter to pop this view off the navigation stack.
                return _goBack ?? (_goBack = new MvxCommand(() =>
                    {
                        ChangePresentation(new ClosePresentationHint()
                        {
                            CloseType = CloseType.Pop
                        });
                    }));
            }
        }
        #endregion

        /// <summary>
        /// Each rule passes only for a non-null selection whose Id differs from
        /// DropDownItem.DEFAULT_VALUE_ID. The bundle type, the bundle and the payment method are
        /// each checked separately.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRule(() => SelectedDataBundleType, () => RuleResult.Assert(SelectedDataBundleType != null
                && SelectedDataBundleType.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a bundle type"));

            Validator.AddRule(() => SelectedDataBundle, () => RuleResult.Assert(SelectedDataBundle != null
                && SelectedDataBundle.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a bundle"));

            Validator.AddRule(() => SelectedPaymentMethodType, () => RuleResult.Assert(SelectedPaymentMethodType != null
                && SelectedPaymentMethodType.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a payment method"));
        }
    }

}
