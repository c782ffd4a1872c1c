/*
 * Confirms a permanent spend limit chosen on the previous screen. Init receives the amount, type
 * and number as navigation parameters. AcceptCommand sends the permanent limit through the
 * products manager, hides the modal popup and opens the success screen; known exceptions each map
 * to a matching popup. The close command closes only this view model.
 */
using System;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Helpers;
using ZentaNo.Interfaces;
using ZentaNo.Models;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
	public class SetSpendLimitConfirmViewModel : MyProductsBaseViewModel
	{
		public override string GoogleAnalyticsTitle {
			get { return "Set Spend Limit Confirm | Manage"; }

		}

		protected IProductsManager ProductsManager { get; private set; }
		public SetSpendLimitConfirmViewModel (IProductsManager productsManager)
		{
			ProductsManager = productsManager;
			Title = "Set Spend Limit";
		}

		/// <summary>
		/// spendLimit arrives as an int and widens to double for SpendLimit; the type is stored,
		/// but AcceptCommand calls the permanent setter whatever its value.
		/// </summary>
		public void Init (int spendLimit, SetSpendLimit type, string msisdn)
		{
			SpendLimit = spendLimit;
			SpendLimitType = type;
			MSISDN = msisdn;
		}

		double _spendLimit;
		public double SpendLimit {
			get { return _spendLimit; }
			set { 
				SetProperty (ref _spendLimit, value);
			}
		}

		string _msisdn;
		public string MSISDN {
			get { return _msisdn; }
			set { 
				SetProperty (ref _msisdn, value);
			}
		}

		SetSpendLimit _spendLimitType;
		public SetSpendLimit SpendLimitType {
			get { return _spendLimitType; }
			set { 
				SetProperty (ref _spendLimitType, value);
			}
		}


		#region Commands
		IMvxCommand _closeCommand;

		public IMvxCommand CloseCommand {
			get {
				return _closeCommand ??
				(_closeCommand = new MvxCommand (CloseCommandAction));
			}
		}

		IMvxAsyncCommand _acceptCommand;

		public IMvxAsyncCommand AcceptCommand {
			get {
				return _acceptCommand ??
				(_acceptCommand = new MvxAsyncCommand (
					async () =>
					{
						try
						{
							IsBusy = true;
							// The popup is hidden and the success screen shown only after this
							// call returns; any exception skips both and lands in a catch below.
							await ProductsManager.SetPermanentSpendLimitAsync(MSISDN, SpendLimit, GetType().Name);
							Mvx.Resolve<IModalPopup>().HideModalPopup();
							ShowViewModel<SetSpendLimitSuccessViewModel>();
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
							// Runs after success and after every caught failure, so the busy
							// indicator is cleared on each path.
							IsBusy = false;
						}
					}
			));
			}
		}

		void CloseCommandAction ()
		{
			Close (this);
		}
		#endregion
	}
}
