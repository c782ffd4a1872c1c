/*
 * Shows the product data attributes of one product as a list of subscription details. On Start the
 * title is set, and LoadBillableVASAsync fetches the product by the inherited ProductId, keeping
 * only attributes in the ProductData category. Four bindable fields feed the computed HeaderText,
 * and each one raises a change for it whenever its own value changes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Navigation;
using ZentaNo.Responses;
using ProductsBaseNavigation = ZentaNo.Navigation.ProductBaseNavigation;

namespace ZentaNo.ViewModels
{
    public class BillableVASViewModel : MyProductsBaseViewModel
    {
        private ObservableCollection<GetProductResponse.Flexibleattribute> _productFeatures;
        private string _deviceName;
        private int _monthsTotal;
        private double _monthlyCost;
        private string _productPlanName;


        public override string GoogleAnalyticsTitle
        {
            get { return "Billable VAS (Pop Up) | Subscription"; }
        }

        protected IProductsManager ProductsManager { get; private set; }


        public BillableVASViewModel(IProductsManager productsManager)
        {
            ProductsManager = productsManager;
        }

        /// <summary>
        /// async void so the framework's Start hook can await the load; exceptions raised inside
        /// the load are caught there.
        /// </summary>
        public override async void Start()
        {
            base.Start();

            Title = "Subscription Details";


            await LoadBillableVASAsync();
        }

        public async Task LoadBillableVASAsync()
        {
            try
            {
                IsBusy = true;

                // ConfigureAwait(false) means the code after this await, including the
                // ProductFeatures assignment, need not resume on the calling thread.
                var product = await ProductsManager.GetProductAsync(ProductId, nameof(BillableVASViewModel)).ConfigureAwait(false);

                // The category match is exact and case-sensitive; a product with no ProductData
                // attributes yields an empty collection, not null.
                ProductFeatures = new ObservableCollection<GetProductResponse.Flexibleattribute>(
                    product.FlexibleAttributes.Where(c => c.Category == "ProductData"));
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
                return;
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
                return;
            }
			catch (WebServiceException webEx)
			{
				ShowWebServiceErrorModalPopup(webEx);
				return;
			} 
			catch (System.Exception ex)
			{
				ShowGenericErrorModalPopup(ex);
				return;
			}
			finally
			{
				// Runs after every outcome, including the early returns in the catch blocks, so
				// the busy state is always cleared.
				IsBusy = false;
			}
		}

        public ObservableCollection<GetProductResponse.Flexibleattribute> ProductFeatures
        {
            get { return _productFeatures; }
            set { SetProperty(ref _productFeatures, value); }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            set
            {
                if (SetProperty(ref _deviceName, value))
                    RaisePropertyChanged(() => HeaderText);
            }
        }

        public int MonthsTotal
        {
            get { return _monthsTotal; }
            set
            {
                if (SetProperty(ref _monthsTotal, value))
                    RaisePropertyChanged(() => HeaderText);
            }
        }

        public double MonthlyCost
        {
            get { return _monthlyCost; }
            set
            {
                if (SetProperty(ref _monthlyCost, value))
                    RaisePropertyChanged(() => HeaderText);
            }
        }

        public string ProductPlanName
        {
            get { return _productPlanName; }
            set
            {
                if (SetProperty(ref _productPlanName, value))
                    RaisePropertyChanged(() => HeaderText);
            }
        }

        /// <summary>
        /// Recomputed on each read and never stored. Example: plan Basic, device Tablet, cost 150.5
        /// and months 24 give "Basic with Tablet at 150.5 x 24:". The cost is formatted with the
        /// current culture, so some cultures show 150,5. An empty plan name or device name returns
        /// the fallback text instead.
        /// </summary>
        public string HeaderText
        {
            get
            {
                if (string.IsNullOrEmpty(ProductPlanName) || string.IsNullOrEmpty(DeviceName))
                    return "No product details available.";

                return $"{ProductPlanName} with {DeviceName} at {MonthlyCost} x {MonthsTotal}:";
            }
        }
    }
}
