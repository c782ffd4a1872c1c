/*
 * Lets the user pick a transferable bundle and an amount, then sends data to another number. Init
 * stores the host and recipient, queries the transferable resources, and fills Bundles from the
 * resource list. It keeps the raw response so denominations can be derived later. Reading
 * SelectedBundles rebuilds Denominations from the response entries whose product name matches the
 * selected bundle title. TransferCommand validates, sends the ids of the chosen bundle and amount,
 * and routes to the success or failure screen.
 */
using System;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Managers;
using ZentaNo.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ZentaNo.Responses;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.TransfereData
{
	public class TransferDataViewModel : MyProductsBaseViewModel
    {
		public string TermsAndConditionsUrl	{
			get { return Constants.TermsAndConditionsUrl; }
		}

		public override string GoogleAnalyticsTitle
		{
			get { return "Transfer Data Bundles | Manage"; }
		}

        public IProductsManager ProductsManager { get; set; }
        
		private string _mobileNumber;
		private QueryTransferableResourcesResponse _queryTransferableResourcesResponses;
		private string Host { get; set; }
		private string Reciepient{ get; set; }

		public string MobileNumber
		{
			get { return _mobileNumber; }
			set
			{
				// Any validation error on the number is cleared, but only when the value actually
				// changed.
				if (SetProperty(ref _mobileNumber, value))
				{
					SetError(() => MobileNumber, false);
				}
			}
		}

        
		private ObservableCollection<DropDownItem> _bundles = new ObservableCollection<DropDownItem> { };
		private ObservableCollection<DropDownItem> _denominations = new ObservableCollection<DropDownItem> { };

		public TransferDataViewModel(IProductsManager productsManager)
		{
			Title = "Transfer Data";
			ProductsManager = productsManager;
		}


		/// <summary>
		/// MobileNumber and Reciepient both receive the recipient value. When ProductsManager is
		/// null, nothing is queried and both lists stay empty.
		/// </summary>
		public async System.Threading.Tasks.Task Init(string hostNumber,string recepientnumber)
		{
			MobileNumber = recepientnumber;
			Host = hostNumber;
			Reciepient = recepientnumber;

			if (ProductsManager != null)
			{
				Title = "Transfer Data Bundles";
				try
				{
					IsBusy = true;
					_queryTransferableResourcesResponses = await ProductsManager.GetQueryTransferableResourcesAsync(Host, Reciepient, "CommandCentreViewModel");

					List<DropDownItem> newBundles = new List<DropDownItem>();

					var lstBundles = _queryTransferableResourcesResponses.Payload.resourceList;

					foreach (var item in lstBundles)
					{
						// UnitsType must parse as an integer. A non-numeric value throws
						// FormatException, which the generic catch handles, and Bundles keeps its
						// previous collection.
						newBundles.Add(new DropDownItem
						{
							Title = item.UnitsTypeName,
							Id = int.Parse(item.UnitsType)
						});
					}

					// The collection is replaced in a single assignment, so bindings see one
					// change rather than one per item.
					Bundles = new ObservableCollection<DropDownItem>(newBundles.Distinct());

				}

				catch(ArgumentNullException ex)
				{
					ShowGenericErrorModalPopup(ex, null);
				}
				catch (NotConnectedException)
				{
					ShowNotConnectedModalPopup();
				}
				catch (NotLoggedInException)
				{
					DoLogOutCommand.Execute();
				}
				catch (AccountException ex)
				{
					ShowGenericErrorModalPopup(ex, "Authentication");
				}
				catch (AccountLockedException)
				{
					ShowViewModel<ZentaNo.ViewModels.AccountLockedViewModel>();
				}
				catch (System.Threading.Tasks.TaskCanceledException ex)
				{
					// A cancellation whose token was not cancelled is reported as a timeout. A
					// requested cancellation is rethrown to the caller.
					if (!ex.CancellationToken.IsCancellationRequested)
						ShowGenericErrorModalPopup(new TimeoutException("The connection timed out; please check your internet connection and try again.", ex), null);
					else
						throw;
				}
				catch (Exception ex)
				{
					ShowGenericErrorModalPopup(ex, null);
				}
				finally
				{
					IsBusy = false;
				}



			}


		
		}

		public ObservableCollection<DropDownItem> Bundles
		{
			get { return _bundles; }
			set { SetProperty(ref _bundles, value); }
		}

		public ObservableCollection<DropDownItem> Denominations
		{
			get { return _denominations; }
			set { SetProperty(ref _denominations, value); }
		}

		private DropDownItem _selectedBundles;
		public DropDownItem SelectedBundles
		{
			get {
				// Denominations are rebuilt on every read of this property once a bundle is chosen
				// and the query response exists. Setting the property does not rebuild them.
				if (_selectedBundles != null && _queryTransferableResourcesResponses != null)
					populateDenominations(_selectedBundles.Title);
				return _selectedBundles; 
			}
			set { SetProperty(ref _selectedBundles, value); }
		}

		private DropDownItem _selectedTransferAmount;
		public DropDownItem SelectedTransferAmount
		{
			get { return _selectedTransferAmount;}
			set { SetProperty(ref _selectedTransferAmount, value); }
		}

		void populateDenominations(String selectedBundle){
			
			var productNames = _queryTransferableResourcesResponses.Payload.demoninationList;
			List<DropDownItem> newDemoninationList = new List<DropDownItem>();

		
			foreach (var item in productNames)
			{
				// Matching uses exact, case-sensitive equality between productName and the bundle
				// Title. Example: choosing a bundle titled X lists only denominations from entries
				// whose productName is X. If no entry matches, Denominations keeps its previous
				// contents.
				if(item.productName.Equals(selectedBundle)){
					foreach (var denomination in item.denominations)
					{
						newDemoninationList.Add(new DropDownItem
							{
								Title = denomination.desc,
								Id = int.Parse(denomination.amount)
							});	
					}
					Denominations = new ObservableCollection<DropDownItem>(newDemoninationList.Distinct());			
				}
			}
		}

		private IMvxCommand _transferCommand;
		public IMvxCommand TransferCommand
		{
			get
			{
				return _transferCommand ?? (_transferCommand=new MvxCommand(DoDataTransferAsync));
			}
		}

		async void DoDataTransferAsync(){
			if (Validate())
			{


				IsBusy = true;
				try
				{
					// Both ids are sent as strings. If either selection is null, the resulting
					// NullReferenceException is shown by the generic popup.
					await ProductsManager.InitiateTransferDataAsync(Host,Reciepient,_selectedBundles.Id.ToString(),_selectedTransferAmount.Id.ToString(),"TransferDataViewModel");
					ShowViewModel<TransferDataSuccessViewModel>(CreateProductBaseNavigation(CommandCentreColumn.Manage));
				}
				catch (NotConnectedException)
				{
					ShowNotConnectedModalPopup();
				}
				catch (NotLoggedInException)
				{
					LoginSessionExpiredCommand.Execute();
				}
				catch (WebServiceException w) when (w.ErrorCode == 1)
				{
					// Error code 1 goes to the dedicated failure screen; every other web service
					// error gets the standard popup.
					ShowViewModel<TransferDataFailureViewModel>(CreateProductBaseNavigation(CommandCentreColumn.Manage));
				}
				catch (WebServiceException w)
				{
					ShowWebServiceErrorModalPopup(w);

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

		public string FilterText;
	}

}
