/*
 * Shows and changes the plan's out-of-bundle behaviour. Start sets the title and fetches the
 * current setting for PlanNumber. The fetch maps the server string to the BundleBehaviour enum and
 * a status text, and reports progress through FetchFaultsStatus. ChangePrefCommand runs only after
 * Validate passes. It turns BundleBehaviourToSet back into a server string, sends it, and opens
 * the success screen when the reply is null or empty. Both paths clear IsBusy in their finally
 * blocks, whatever the outcome.
 */
using System;
using System.Linq.Expressions;
using MvvmCross.Core.ViewModels;
using ZentaNo.Managers;
using ZentaNo.Exceptions;
using System.Threading.Tasks;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;
using ZentaNo.ViewModels.MyProducts.CommandCentre.Manage.OutOfBundleBehaviour;

namespace ZentaNo.ViewModels.MyProducts.CommandCentre.Manage
{
	public class OutOfBundleViewModel : MyProductsBaseViewModel
	{
		public override string GoogleAnalyticsTitle
		{
			get { return "OutOfBundleViewModel"; }
		}

		protected IProductsManager ProductsManager { get; }

		public OutOfBundleViewModel(IProductsManager productsManager)
		{
			ProductsManager = productsManager;
		}

		public override async void Start()
		{
			base.Start();
			Title = "Out of Bundle Redirect Settings";
			await getOutOfBundleBehaviour();

		}
		public string Status
		{
			get { return _status; }
			set { SetProperty(ref _status, value); }
		}

		/// <summary>
		/// When a fetch fails, this flag decides whether the connection, session-expiry and
		/// server-down reactions are shown. The generic error popup ignores it and always shows.
		/// </summary>
		public bool InForeGround
		{
			get;
			set;
		}

		private string _status;
		private BundleBehaviour _bundleBehaviourToSet;

		async Task getOutOfBundleBehaviour()
		{
			try
			{
				IsBusy = true;
				FetchFaultsStatus = LoadingStateType.Fetching;
				var behaviour = await ProductsManager.GetOutOfBundleBehaviour(PlanNumber,"OutOfBundleViewModel");
				FetchFaultsStatus = LoadingStateType.CompletedSuccess;

				// Only the exact string REDIRECT selects redirecting; any other reply falls to
				// NONREDIRECT. A null reply throws here, and the generic handler catches it, so
				// the status is set to CompletedFailed.
				if(behaviour.Equals("REDIRECT")){
					BundleBehaviourToSet=BundleBehaviour.REDIRECT;
					Status = "Always re-direct service to OOB page";
				}else{
					BundleBehaviourToSet=BundleBehaviour.NONREDIRECT;
					Status = "Never re-direct,carry on browsing using my airtime,OOB rates apply";
				}
			}
			catch (NotConnectedException)
			{
				if(InForeGround){
					ShowNotConnectedModalPopup();
				}
				FetchFaultsStatus = LoadingStateType.CompletedFailed;

			}
			catch (NotLoggedInException )
			{
				if(InForeGround){
					LoginSessionExpiredCommand.Execute();
				}
				FetchFaultsStatus = LoadingStateType.CompletedFailed;


			}
			catch(System.Net.WebException) // Server is down.                
			{
				if(InForeGround){
					PrirodexNotReachableModalPopup();
				}
				FetchFaultsStatus = LoadingStateType.CompletedFailed;

			}
			catch (Exception ex)
			{
				ShowGenericErrorModalPopup(ex,null);
				FetchFaultsStatus = LoadingStateType.CompletedFailed;
			}
			finally
			{
				IsBusy = false;
			}
		}

		private LoadingStateType _fetchFaultsStatus;
		public LoadingStateType FetchFaultsStatus
		{
			get { return _fetchFaultsStatus; }
			set { SetProperty(ref _fetchFaultsStatus, value); }
		}

		public BundleBehaviour BundleBehaviourToSet
		{
			get { return _bundleBehaviourToSet; }
			set { SetProperty(ref _bundleBehaviourToSet, value); }
		}

		private IMvxAsyncCommand _changePrefCommand;
		public IMvxAsyncCommand ChangePrefCommand
		{
			get
			{
				return _changePrefCommand ?? (_changePrefCommand = new MvxAsyncCommand(async () =>
				{
					if (Validate())
					{
						try
						{
							IsBusy = true;
							string strBundleToSend;
							// The enum maps back to the server strings: REDIRECT sends REDIRECT
							// and NONREDIRECT sends NOREDIRECT. Any other enum value throws, and
							// the generic handler below turns that into an error popup.
							switch (BundleBehaviourToSet)
							{
								case BundleBehaviour.REDIRECT:
									strBundleToSend="REDIRECT";
									break;
								case BundleBehaviour.NONREDIRECT:
									strBundleToSend="NOREDIRECT";
									break;							
								default:
									throw new ArgumentOutOfRangeException("OutOfBundleViewModel", string.Format("No set spend limit exists for: {0}", BundleBehaviourToSet));
							}

							var responseStatus = await ProductsManager.SetOutOfBundleBehaviour(PlanNumber, strBundleToSend,"OutOfBundleViewModel");
							// A null or empty response counts as success. Any other text keeps the
							// user on this screen with no message.
							if (responseStatus.IsNullOrEmpty()) {
								ShowViewModel<OutOfBundleSuccessViewModel>();
							}
						}
						catch (NotConnectedException)
						{
							ShowNotConnectedModalPopup();
						}
						catch (NotLoggedInException)
						{
							LoginSessionExpiredCommand.Execute();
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
				}));

			}
		}

	}
}
