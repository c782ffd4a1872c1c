/*
 * Declares the product operations the app's screens call: bundles, vouchers, spend limits, usage
 * and free resources, airtime and data transfers, double opt-in requests, coverage checks,
 * advances and emergency top-ups. Many members share a name with a member of IProductsService but
 * return models, view models or a nested payload type instead of the whole response. Nearly all
 * take a viewName; GetAssociatedProductsAsync takes none and works from a list of associated
 * services it is given.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Responses;
using System.Collections.Generic;
using ZentaNo.ViewModels;
using ZentaNo.Models;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;

namespace ZentaNo.Managers
{
	public interface IProductsManager
	{
		/// <summary>
		/// Returns only the nested BundleType list, where IProductsService.GetEligibleBundlesAsync
		/// returns the whole GetEligibleBundlesResponse.
		/// </summary>
		Task <List<GetEligibleBundlesResponse.BundleType>> GetEligibleBundlesAsync(String msisdn, string viewName);
		Task <PurchaseBundleResponse> PurchaseBundleAsync(string msisdn, string bundleRef, string viewName);
		/// <summary>
		/// The result is a single string, where the service layer returns a RedeemVoucherResponse.
		/// </summary>
		Task<string> RedeemVoucherAsync (string msisdn, string voucherNumber, string viewName);
		Task<List<ContentServicesViewModel>> GetContentServicesAsync(string partnerMsisdn, string viewName);
		Task<AccountDetailsModel> GetAccountDetailsAsync(string productId, string viewName);
		Task<MaxCreditSpendLimitResponse> GetMaxCreditSpendLimitAsync(string serviceId, string version, string viewName);
		Task<string> SetAdditionalSpendLimitAsync(string msisdn, double amount, string viewName);
		Task<string> SetPermanentSpendLimitAsync (string msisdn, double amount, string viewName);
		Task<BaseResourceModel> GetPrirodexInternetServiceUsageAsync (string serviceId, ServiceName serviceName, string viewName);
		/// <summary>
		/// Takes an msisdn, while IProductsService.GetSpendLimitsAsync takes a crmCustomerId, so
		/// the two layers key spend limits differently.
		/// </summary>
		Task<SpendLimitsModel> GetSpendLimitsAsync(string msisdn, string viewName);	
		Task<QueryTransferableResourcesResponse> GetQueryTransferableResourcesAsync(string donorMsdisdn, string recipentMsdisdn, string viewName);
		/// <summary>
		/// This query-transferable-resources pair takes an int amount, as the service layer does;
		/// the Public variant below returns the Complete response type rather than the Initiate
		/// one.
		/// </summary>
		Task<InitiateQueryTransferableResourcesResponse> InitiateQueryTransferableResourcesAsync (string requestor, string donor, string recipient, int amount, string viewName);
		Task<CompleteQueryTransferableResourcesResponse> InitiateQueryTransferableResourcesPublicAsync (string requestor, string donor, string recipient, int amount, string viewName);
		Task<List<GetFreeResourceModel>> GetFreeResourcesAsync(string msisdn, string viewName);
		/// <summary>
		/// Airtime amounts are ints here while IProductsService takes a double, so this layer
		/// carries whole amounts only; an int widens to double without a cast.
		/// </summary>
		Task<InitiateTransferAirtimeResponse> InitiateTransferAirtimeAsync (string requestor, string donor, string recipient, int amount, string viewName);
		Task<CompleteTransferAirtimeResponse> InitiateTransferAirtimePublicAsync (string requestor, string donor, string recipient, int amount, string viewName);
		Task<CompleteTransferDataResponse> InitiateTransferDataAsync(string donor, string recipient, string resource, string denomination, string viewName);
		/// <summary>
		/// Completing an airtime transfer takes only the one-time code, so donor, recipient and
		/// amount from the initiate call are not passed again, and the outcome is reduced to a
		/// bool.
		/// </summary>
		Task<bool> CompleteTransferAirtimeAsync (string otp, string viewName);
		Task UpdateAccountServiceFriendlyNameAsync(string type, string banOrServiceNumber, string friendlyName, string viewName);
		/// <summary>
		/// The parameter type matches what IUserAccountManager.GetAssociatedServicesAsync returns,
		/// so that list can be passed straight in.
		/// </summary>
		Task<List<MyProductItemViewModel>>GetAssociatedProductsAsync(List<GetCustomerAssociatedServicesResponse.AssociatedServices> associatedServices);
		/// <summary>
		/// viewName sits third, before three optional identifiers that become empty strings when
		/// omitted; named arguments keep the order clear, e.g.
		/// GetNearestUseOrDoneResourceAsync(type, msisdn, view, ban: b).
		/// </summary>
		Task<MyProductItemSummary>GetNearestUseOrDoneResourceAsync(ProductType type, string msisdn, string viewName, string customerId="", string ban="", string productId="");
		/// <summary>
		/// Both double opt-in calls return a bare object, so callers must cast or inspect it; the
		/// service layer returns typed responses for the same operations.
		/// </summary>
		Task<object> RequestSubscriberOptOutAsync(string subscriberMsisdn, string partnerMsisdn, string partnerId, string tokenId, string viewName);
		Task<object> RequestUpdateDoubleOptInStatusAsync(string transactionId, string subscriberMSISDN, string partnerID, string subscriberResponse, string tokenId, string viewName);
		Task<string> GetPukAsync(string msisdn, string password, string viewName);
		Task<System.Collections.ObjectModel.ObservableCollection<MoveLineProductItemViewModel>>GetMoveLineProductsAsync(string viewName);
		Task<CoverageDetail>CheckAddressCoverageAsync(string toAddress, GoogleMapsHelpers.LatLong latLong, string viewName);
		Task<BaseResourceModel> GetFixedVoiceFreeResourcesAsync(string customerId, string ban, string viewName);
		Task<SubscriptionDetailsResponse> GetSubscriptionDetailsAsync(string msisdn, string viewName);
		Task<string>GetProductEmailAddressAsync(string productId, string viewName);
		Task<GetDoubleOptInHistoryResponse>GetDoubleOptInHistoryAsync(string subscriberMsisdn, string viewName);
		Task<GetProductResponse.Product> GetProductAsync(string productId, string viewName);
		Task<GetISPRechargeEligibilityResponse.GetISPRechargeEligibilityPayload>GetISPRechargeEligibilityAsync(string ispAccessUserName, DateTime startDate, string viewName);
		Task<FeasibilityMatrixResponse>GetFeasibilityMatrixAsync(string msisdn, ProductType productType, PlanType planType, string viewName);
		Task<string>GetOutOfBundleBehaviour(string msisdn, string viewname);
		Task<string>SetOutOfBundleBehaviour(string msisdn, string newOOBoption, string viewname);
		Task<PurchaseAdvanceResponse>getAdvanceAsync(string msisdn, int indicator, string amount, string bundleName, string simulation, string viewName);
		Task<RegisterEmergencyTopupResponse>RegisterForEmergencyTopupAsync(string msisdn, string viewName);
		Task<SubscriberProductsResponse>getSubscriberProductsAsync(string msisdn, string viewName);
		Task<GetAdvanceHistoryResponse>GetAdvanceHistoryAsync(string msisdn, string startDate, string endDate, string viewName);
		Task<GetEmergencyTopUpEligibilityResponse>getEmergencyTopUpEligibilityAsync(string msisdn, int rechargeType, string viewName);
	}
}
