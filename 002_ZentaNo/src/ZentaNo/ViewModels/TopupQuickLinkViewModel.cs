/*
 * Shows the signed-in user's ISP and Mobile products as a quick list and opens the command centre
 * for the product the user picks. Start begins an asynchronous load that asks AccountManager for
 * the associated services and passes them to ProductsManager, then replaces ProductItems with the
 * filtered result. There are two selection commands. One awaits a hook that the view can set,
 * shows the slide-out menu and then opens the command centre. The other, the iOS command, opens
 * the command centre directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Enumerations;
using ZentaNo.Extensions;
using ZentaNo.Exceptions;
using ZentaNo.Interfaces;
using ZentaNo.Navigation;

namespace ZentaNo.ViewModels
{
	public class TopupQuickLinkViewModel : BaseViewModel
	{
		ObservableCollection<MyProductItemViewModel> _productItems;

		IMvxCommand _closeCommand;
		IMvxAsyncCommand _selectProductCommand;
		IMvxCommand _selectProductIosCommand;

		public override string GoogleAnalyticsTitle
		{
			get
			{
				return "Top up quick link";
			}
		}

		protected IUserAccountManager AccountManager { get; }
		protected IProductsManager ProductsManager { get; }
		/// <summary>
		/// SelectProductCommandExecute awaits this hook before it navigates. The default is an
		/// already completed task, so the command still works when no view sets the hook.
		/// </summary>
		public Func<Task> CloseMenuBeforeNavigatingAsync { get; set; } = () => Task.FromResult(0);

		public TopupQuickLinkViewModel(IProductsManager productsManager, IUserAccountManager accountManager)
		{
			AccountManager = accountManager;
			ProductsManager = productsManager;
		}

		public override void Start()
		{
			base.Start();
			// The task is not awaited, so Start returns before the products arrive.
			// LoadCustomerProductsAsync catches its own exceptions, so a failure shows a popup
			// instead of escaping.
			LoadCustomerProductsAsync().ConfigureAwait(false);
		}

		public async Task LoadCustomerProductsAsync()
		{
			// The catches run from specific to general. The last one catches every remaining
			// exception, and finally clears IsBusy on every path.
			try
			{
				IsBusy = true;
		        // The class name and method name are passed in with the request. The services
		        // returned here are the input to the product lookup on the next line.
		        var associatedServices = await AccountManager.GetAssociatedServicesAsync(nameof(TopupQuickLinkViewModel), nameof(LoadCustomerProductsAsync));
			    // Only ISP and Mobile products are kept. For example, an ISP product, a Mobile
			    // product and one of another type give two items.
			    var productsFiltered = (await ProductsManager.GetAssociatedProductsAsync(associatedServices)).Where(x => x.ProductType == ProductType.ISP || x.ProductType == ProductType.Mobile);
                // The whole collection is replaced rather than added to, so a reload never
                // duplicates items.
                ProductItems = new ObservableCollection<MyProductItemViewModel>(productsFiltered);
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

		public ObservableCollection<MyProductItemViewModel> ProductItems
		{
			get { return _productItems; }
			set { SetProperty(ref _productItems, value); }
		}

		public IMvxCommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxCommand(
			() =>
			{
				ShowViewModel<SlideOutMenuViewModel>();
			}));

		public IMvxAsyncCommand SelectProductCommand => _selectProductCommand ?? (_selectProductCommand = new MvxAsyncCommand<MyProductItemViewModel>(SelectProductCommandExecute));

		public IMvxCommand SelectProductIosCommand => _selectProductIosCommand ?? (_selectProductIosCommand = new MvxCommand<MyProductItemViewModel>(SelectProductIosCommandExecute));

		/// <summary>
		/// The selected item's identifying fields are copied into the navigation object. Note that
		/// vm.PhoneNumber goes into PlanNumber. A null vm throws when its fields are read.
		/// </summary>
		private async Task SelectProductCommandExecute(MyProductItemViewModel vm)
		{
			await CloseMenuBeforeNavigatingAsync();

			ShowViewModel<SlideOutMenuViewModel>();

			ShowViewModel<CommandCentreViewModel>(new ProductBaseNavigation
			{
				AccountSource = vm.Source,
				FriendlyName = vm.FriendlyName,
				ContactId = vm.ContactId,
				CustomerId = vm.CustomerId,
				PlanName = vm.PlanName,
				PlanNumber = vm.PhoneNumber,
				ProductType = vm.ProductType,
				BanNumber = vm.BanNumber,
				ProductId = vm.ProductId
			});
		}

		/// <summary>
		/// Performs the same navigation but skips the close hook and the slide-out menu step.
		/// </summary>
		private void SelectProductIosCommandExecute(MyProductItemViewModel vm)
		{
			ShowViewModel<CommandCentreViewModel>(new ProductBaseNavigation
			{
				AccountSource = vm.Source,
				FriendlyName = vm.FriendlyName,
				ContactId = vm.ContactId,
				CustomerId = vm.CustomerId,
				PlanName = vm.PlanName,
				PlanNumber = vm.PhoneNumber,
				ProductType = vm.ProductType,
				BanNumber = vm.BanNumber,
				ProductId = vm.ProductId
			});
		}
	}
}
