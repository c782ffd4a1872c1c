/*
 * Declares the product calls: bundles, vouchers, subscriptions, spend limits, usage and free
 * resources, airtime and data transfers, device or SIM blacklisting, double opt-in, coverage,
 * feasibility, out-of-bundle behaviour, advances and emergency top-ups. Every member takes a
 * viewName, and BlacklistDeviceSimAsync is the one that returns a plain string rather than a
 * response type.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Responses;
using ZentaNo.Models;
using ZentaNo.Requests;
using ZentaNo.Enumerations;
using ZentaNo.Helpers;

namespace ZentaNo.Services
{
	public interface IProductsService
	{
		Task<GetEligibleBundlesResponse> GetEligibleBundlesAsync(string msisdn, string viewName);
		Task<PurchaseBundleResponse> PurchaseBundleAsync(string msisdn, string bundleRef, string viewName);
		Task<RedeemVoucherResponse>RedeemVoucherAsync (string msisdn, string voucherNumber, string viewName);
		Task<SubscriptionDetailsResponse> GetSubscriptionDetailsAsync (string msisdn, string viewName);
		Task<MaxCreditSpendLimitResponse> GetMaxCreditSpendLimitAsync (string serviceId, string version, string viewName);
		Task<SetAdditionalSpendLimitResponse> SetAdditionalSpendLimitAsync (string msisdn, double amount, string viewName);
		Task<SetPermanentSpendLimitResponse>SetPermanentSpendLimitAsync (string msisdn, double amount, string viewName);
		Task<CustomerAssignedProductsResponse> GetCustomerAssignedProductsAsync(string msisdn, string viewName);
		Task<PrirodexInternetServiceUsageResponse> GetPrirodexInternetServiceUsageAsync(string serviceId, ServiceName serviceName, string viewName);
		/// <summary>
		/// Keyed by crmCustomerId, while IProductsManager.GetSpendLimitsAsync takes an msisdn.
		/// </summary>
		Task<GetSpendLimitsResponse> GetSpendLimitsAsync (string crmCustomerId, string viewName);
		Task<GetFixedVoiceFreeResourcesResponse> GetFixedVoiceFreeResourcesAsync (string customerId, string ban, string viewName);
		Task<GetFreeResourcesResponse>GetFreeResourcesAsync (string msisdn, string viewName);
		/// <summary>
		/// Airtime transfer amounts are doubles here, while the query-transferable-resources calls
		/// below take an int.
		/// </summary>
		Task<InitiateTransferAirtimeResponse> InitiateTransferAirtimeAsync (string requestorMsdisdn, string donorMsdisdn, string recipentMsdisdn, double amount, string viewName);
		Task<CompleteTransferAirtimeResponse> InitiateTransferAirtimePublicAsync (string requestorMsdisdn, string donorMsdisdn, string recipentMsdisdn, double amount, string viewName);
		/// <summary>
		/// Completes an airtime transfer from the one-time code alone and returns the same type as
		/// InitiateTransferAirtimePublicAsync.
		/// </summary>
		Task<CompleteTransferAirtimeResponse>CompleteTransferAirtimeAsync (string otp, string viewName);
		/// <summary>
		/// Data transfers name a resource and a denomination as strings instead of an amount, and
		/// return the Complete response type directly.
		/// </summary>
		Task<CompleteTransferDataResponse> InitiateTransferDataAsync(string donorMsdisdn, string recipentMsdisdn, string resource, string denomination, string viewName);
		Task<InitiateQueryTransferableResourcesResponse> InitiateQueryTransferableResourcesAsync (string requestor, string donor, string recipient, int amount, string viewName);
		Task<CompleteQueryTransferableResourcesResponse> InitiateQueryTransferableResourcesPublicAsync (string requestor, string donor, string recipient, int amount, string viewName);
		/// <summary>
		/// additionalInformation defaults to an empty string, so it can be left off;
		/// requiresSimSwap and the two blacklist flags are separate bools.
		/// </summary>
		Task<string> BlacklistDeviceSimAsync (bool blacklistDevice, bool blacklistSim, string simNumber, string reasonForBlackListing, string contactNumber, bool requiresSimSwap, string viewName, string additionalInformation = "");
		Task<GetDoubleOptInHistoryResponse> GetDoubleOptInHistoryAsync(string subscriberMsisdn, string viewName);
		Task<RequestSubscriberOptOutResponse> RequestSubscriberOptOutAsync(string subscriberMsisdn, string partnerMsisdn, string partnerId, string tokenId, string viewName);
		Task<RequestUpdateDoubleOptInStatusResponse> RequestUpdateDoubleOptInStatusAsync (string transactionId, string subscriberMSISDN, string partnerID, string subscriberResponse, string tokenId, string viewName);
		/// <summary>
		/// This Accept variant has no partnerID parameter, unlike
		/// RequestUpdateDoubleOptInStatusAsync.
		/// </summary>
		Task<RequestUpdateDoubleOptInStatusResponse> RequestUpdateDoubleOptInStatusAcceptAsync (string transactionId, string subscriberMSISDN, string subscriberResponse, string tokenId, string viewName);
		/// <summary>
		/// amid defaults to null, so callers without one can omit it; IProductsManager's coverage
		/// call has no such parameter.
		/// </summary>
		Task<CheckCoverageResponse> CheckAddressCoverageAsync(string toAddress, GoogleMapsHelpers.LatLong latLong, string viewName, string amid = null);
		Task<GetProductResponse>GetProductAsync(string productId, string viewName);
		Task<GetISPRechargeEligibilityResponse>GetISPRechargeEligibilityAsync(string ispAccessUserName, DateTime startDate, string viewName);
		Task<FeasibilityMatrixResponse>GetFeasibilityMatrixAsync(string msisdn, ProductType productType, PlanType planType, string viewName);
		/// <summary>
		/// The out-of-bundle option is read and written as a string, not an enum.
		/// </summary>
		Task<GetBundleBehaviourResponse>GetOutOfBundleBehaviourAsync(string msisdn, string viewName);
		Task<SetBundleBehaviourResponse>SetOutOfBundleBehaviourAsync(string msisdn, string newOOBoption, string viewName);
		Task<QueryTransferableResourcesResponse>GetQueryTransferableResourcesAsync(string donorMsdisdn, string recipentMsdisdn, string viewName);
		/// <summary>
		/// loanAmount and simulation are both passed as strings, and indicator as an int.
		/// </summary>
		Task<PurchaseAdvanceResponse>getAdvanceAsync(string msisdn, int indicator, string loanAmount, string bundleName, string simulation, string viewName);
		Task<RegisterEmergencyTopupResponse>RegisterForEmergencyTopupAsync(string msisdn, string viewName);
		Task<SubscriberProductsResponse>getSubscriberProductsAsync(string msisdn, string viewName);
		Task<GetAdvanceHistoryResponse>getAdvanceHistoryAsync(string msisdn, string startDate, string endDate, string viewName);
		Task<GetEmergencyTopUpEligibilityResponse>getEmergencyTopUpEligibilityAsync(string msisdn, int rechargeType, string viewName);
	}
}
