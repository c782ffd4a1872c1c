/*
 * Wraps remote product, bundle, spend-limit, transfer, opt-in, airtime-advance and coverage
 * operations as async methods over the IRestService held by BaseService. Nearly every method
 * builds a new string-keyed dictionary of request fields, calls AddParamsVersion to add a version
 * number, and awaits RestService.PostAsync with an endpoint URL, a boolean flag, that dictionary,
 * null, 0 and the caller's viewName, returning the typed response as received. Some methods ask
 * BaseService.ShouldUsePublicEndpoint on each call and choose a public URL with the flag false or
 * a protected URL with the flag true. The coverage check instead builds a query-string URL and
 * uses GetAsync. No state is kept between calls apart from the endpoint fields, so the methods can
 * be called in any order.
 */
using System;
using System.Threading.Tasks;
using ZentaNo.Responses;
using ZentaNo.Helpers;
using System.Collections.Generic;
using ZentaNo.Enumerations;

namespace ZentaNo.Services
{
	/// <summary>
	/// Gets RestService and the ONNET prefix values from BaseService and exposes the operations
	/// through IProductsService. Each method builds its own request dictionary, so concurrent calls
	/// do not share request data.
	/// </summary>
	public class ProductsService : BaseService, IProductsService
	{
		/// <summary>
		/// These absolute endpoints are consts, so they are fixed at compile time and do not follow
		/// the BaseService prefixes. Each one is posted with a single fixed flag value rather than
		/// a public or protected choice. The two under a Public path use false, and the rest use
		/// true.
		/// </summary>
		protected const string GET_CREDIT_LIMIT = "https://apps.carrier.example/eportal/Public/api/getCreditLimit";
		protected const string ADDITIONAL_SPEND_LIMIT = "https://apps.carrier.example/eportal/eCustomer/api/setAdditionalSpendLimit";
		protected const string PERMANENT_SPEND_LIMIT = "https://apps.carrier.example/eportal/eCustomer/api/setPermanentSpendLimit";
		protected const string CUSTOMER_ASSIGNED_PRODUCTS = "https://apps.carrier.example/eportal/Public/api/getCustomerAssignedProducts";
		protected const string INTERNET_SERVICE_USAGE = "https://apps.carrier.example/eportal/eBilling/api/getPrirodexInternetServiceUsage";
		protected const string GET_SPEND_LIMITS = "https://apps.carrier.example/eportal/eCustomer/api/getSpendLimit";
		protected const string GET_FIXED_VOICE_FREE_RESOURCES = "https://apps.carrier.example/eportal/eBilling/api/getFixedVoiceFreeResources";
		protected const string GET_DOUBLE_OPT_IN_HISTORY = "https://apps.carrier.example/eportal/eFulfilment/api/getDoubleOptInHistory";
		protected const string REQUEST_UPDATE_DOUBLE_OPT_IN_STATUS = "https://apps.carrier.example/eportal/eFulfilment/api/updateDoubleOptInStatus";
		protected const string REQUEST_SUBSCRIBER_OPT_OUT = "https://apps.carrier.example/eportal/eFulfilment/api/requestSubscriberOptOut";
		protected const string GET_PRODUCT = "https://apps.carrier.example/eportal/eCustomer/api/getProduct";
		protected const string GET_ISP_RECHARGE_ELIGIBILITY = "https://apps.carrier.example/eportal/eBilling/api/getISPRechargeEligibility";

		/// <summary>
		/// These are instance fields, not consts, because each joins the static ONNET_PUBLIC_HTTPS
		/// or ONNET_PROTECTED_HTTPS prefix to an operation name. They are evaluated once when an
		/// instance is constructed, so an existing instance keeps the prefix values it saw at that
		/// moment.
		/// </summary>
		protected string GET_ELIGIBLE_BUNDLES_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "getEligibleBundles";
		protected string GET_ELIGIBLE_BUNDLES_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "getEligibleBundles";
		protected string PURCHASE_BUNDLE_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "purchaseBundle";
		protected string PURCHASE_BUNDLE_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "purchaseBundle";
		protected string REDEEM_VOUCHER_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "redeemVoucher";
		protected string REDEEM_VOUCHER_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "redeemVoucher";
		protected string GET_SUBSCRIPTION_DETAILS_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "getSubscriptionDetails";
		protected string GET_SUBSCRIPTION_DETAILS_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "getSubscriptionDetails";
		protected string GET_FREE_RESOURCES_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "getFreeResources";
		protected string GET_FREE_RESOURCES_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "getFreeResources";
		/// <summary>
		/// This operation has only a protected URL, and GetQueryTransferableResourcesAsync posts to
		/// it on both of its branches.
		/// </summary>
		protected string QUERY_TRANSFERABLE_RESOURCES_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "queryTransferableResources";
		protected string INITIATE_TRANSFER_AIRTIME_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "transferAirtime";
		/// <summary>
		/// The data transfer endpoint has only a protected form and is used by
		/// InitiateTransferDataAsync in a single call.
		/// </summary>
		protected string TRANSFER_DATA = BaseService.ONNET_PROTECTED_HTTPS + "transferData";
		protected string INITIATE_TRANSFER_AIRTIME_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "initiateTransferAirtime";
		protected string INITIATE_QUERYTRANSFEABLERESOURCES_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "initiateQueryTransferableResources";
		/// <summary>
		/// InitiateQueryTransferableResourcesPublicAsync posts to this public URL.
		/// </summary>
		protected string COMPLETE_QUERYTRANSFEABLERESOURCES_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "CompleteQueryTransferableResourcesResponse";
		protected string COMPLETE_TRANSFER_AIRTIME_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "completeTransferAirtime";
		protected string COMPLETE_TRANSFER_DATA_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "completeTransferData";
		protected string COMPLETE_TRANSFER_AIRTIME_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "completeTransferAirtime";
		protected string COMPLETE_TRANSFER_DATA_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "completeTransferData";

		/// <summary>
		/// This public and protected pair is chosen at call time by GetFeasibilityMatrixAsync.
		/// </summary>
		protected string GET_FEASIBILITY_MATRIX_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "feasibilityMatrix";
		protected string GET_FEASIBILITY_MATRIX_PUBLIC = BaseService.ONNET_PUBLIC_HTTPS + "feasibilityMatrix";

		/// <summary>
		/// These are absolute URLs kept as fields, not built from the prefixes. Both out-of-bundle
		/// methods post to them with the flag true.
		/// </summary>
		protected string GET_OUT_OF_BUNDLE_BEHAVIOUR = "https://apps.carrier.example/fulfilment/protected/api/getOutOfBundleBehaviour";
		protected string SET_OUT_OF_BUNDLE_BEHAVIOUR = "https://apps.carrier.example/fulfilment/protected/api/setOutOfBundleBehaviour";

		/// <summary>
		/// The airtime-advance, emergency top-up and subscriber-product endpoints exist only with
		/// the protected prefix. Their methods post with the flag true and never ask
		/// ShouldUsePublicEndpoint.
		/// </summary>
		protected string PURCHASE_ADVANCE_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "purchaseAirtimeAdvance";
		protected string REGISTER_ADVANCE_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "registerForEmergencyTopup";
		protected string ADVANCE_HISTORY_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "getAirtimeAdvanceHistory";
		protected string SUBSCRIBER_PRODUCTS_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "getSubscriberProducts";
		protected string ADVANCE_TOPUPELIGIBILITY_PROTECTED = BaseService.ONNET_PROTECTED_HTTPS + "getEmergencyTopUpEligibility";

		/// <summary>
		/// The IRestService is handed to BaseService, and every method here reaches it as
		/// RestService. No other setup is needed before calling the methods.
		/// </summary>
		public ProductsService(IRestService restService) : base(restService) { }

        /// <summary>
        /// Sends only the msisdn and passes 3 to AddParamsVersion, where every other method in this
        /// class passes 1.
        /// </summary>
        public async Task<GetEligibleBundlesResponse> GetEligibleBundlesAsync(string msisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			AddParamsVersion(data, 3);

			// ShouldUsePublicEndpoint is asked on every call, so the choice follows BaseService's
			// current answer rather than being fixed at construction.
			if (BaseService.ShouldUsePublicEndpoint())
			{
				// The public URL goes with the flag false and the protected URL with true. The
				// null and 0 arguments are the same in every PostAsync call of this class.
				return await RestService.PostAsync<GetEligibleBundlesResponse>(GET_ELIGIBLE_BUNDLES_PUBLIC, false, data, null, 0, viewName).ConfigureAwait(false);
			}
			else {
				return await RestService.PostAsync<GetEligibleBundlesResponse>(GET_ELIGIBLE_BUNDLES_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Both branches post to QUERY_TRANSFERABLE_RESOURCES_PROTECTED. Only the flag differs: it
		/// is false when ShouldUsePublicEndpoint returns true.
		/// </summary>
		public async Task<QueryTransferableResourcesResponse> GetQueryTransferableResourcesAsync(string donorMsdisdn, string recipentMsdisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("donor", donorMsdisdn);
			data.Add("recipient", recipentMsdisdn);
			AddParamsVersion(data, 1);

			if (BaseService.ShouldUsePublicEndpoint())
			{
				return await RestService.PostAsync<QueryTransferableResourcesResponse>(QUERY_TRANSFERABLE_RESOURCES_PROTECTED, false, data, null, 0, viewName).ConfigureAwait(false);
			}
			else {
				return await RestService.PostAsync<QueryTransferableResourcesResponse>(QUERY_TRANSFERABLE_RESOURCES_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// The bundle reference travels next to the msisdn under the key set below. The endpoint is
		/// picked as public or protected the same way as in GetEligibleBundlesAsync.
		/// </summary>
		public async Task<PurchaseBundleResponse> PurchaseBundleAsync(string msisdn, string bundleRef, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			data.Add("huaweiRef", bundleRef);
			AddParamsVersion(data, 1);

			if (BaseService.ShouldUsePublicEndpoint())
			{
				return await RestService.PostAsync<PurchaseBundleResponse>(PURCHASE_BUNDLE_PUBLIC, false, data, null, 0, viewName).ConfigureAwait(false);
			}
			else {
				return await RestService.PostAsync<PurchaseBundleResponse>(PURCHASE_BUNDLE_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Posts to the public voucher URL with the flag false, whatever ShouldUsePublicEndpoint
		/// would return.
		/// </summary>
		public async Task<RedeemVoucherResponse> RedeemVoucherAsync(string msisdn, string voucherNumber, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			data.Add("voucher", voucherNumber);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<RedeemVoucherResponse>(REDEEM_VOUCHER_PUBLIC, false, data, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<SubscriptionDetailsResponse> GetSubscriptionDetailsAsync(string msisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			AddParamsVersion(data, 1);

			if (BaseService.ShouldUsePublicEndpoint())
			{
				return await RestService.PostAsync<SubscriptionDetailsResponse>(GET_SUBSCRIPTION_DETAILS_PUBLIC, false, data, null, 0, viewName).ConfigureAwait(false);
			}
			else {
				return await RestService.PostAsync<SubscriptionDetailsResponse>(GET_SUBSCRIPTION_DETAILS_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// The caller's version string is sent as its own version field, alongside the
		/// AddParamsVersion call with 1. The request is posted with the flag false to the fixed
		/// credit-limit URL.
		/// </summary>
		public async Task<MaxCreditSpendLimitResponse> GetMaxCreditSpendLimitAsync(string serviceId, string version, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("serviceId", serviceId);
			data.Add("version", version);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<MaxCreditSpendLimitResponse>(GET_CREDIT_LIMIT, false, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// The amount is put into the dictionary as a boxed double, so its text form in the request
		/// depends on how RestService serialises it.
		/// </summary>
		public async Task<SetAdditionalSpendLimitResponse> SetAdditionalSpendLimitAsync(string msisdn, double amount, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			data.Add("amount", amount);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<SetAdditionalSpendLimitResponse>(ADDITIONAL_SPEND_LIMIT, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Uses the same msisdn and amount request shape as SetAdditionalSpendLimitAsync and
		/// differs only in the fixed URL it posts to.
		/// </summary>
		public async Task<SetPermanentSpendLimitResponse> SetPermanentSpendLimitAsync(string msisdn, double amount, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			data.Add("amount", amount);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<SetPermanentSpendLimitResponse>(PERMANENT_SPEND_LIMIT, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<CustomerAssignedProductsResponse> GetCustomerAssignedProductsAsync(string msisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			AddParamsVersion(data, 1);

            return await RestService.PostAsync<CustomerAssignedProductsResponse>(CUSTOMER_ASSIGNED_PRODUCTS, false, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// ToServiceStringName turns the enum into its wire string before it is stored. Both keys
		/// are lower-case here, unlike the camel-case keys used by most other methods.
		/// </summary>
		public async Task<PrirodexInternetServiceUsageResponse> GetPrirodexInternetServiceUsageAsync(string serviceId, ServiceName serviceName, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("serviceid", serviceId);
			data.Add("servicename", serviceName.ToServiceStringName());
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<PrirodexInternetServiceUsageResponse>(INTERNET_SERVICE_USAGE, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		public async Task<GetSpendLimitsResponse> GetSpendLimitsAsync(string msisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<GetSpendLimitsResponse>(GET_SPEND_LIMITS, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Identifies the account by customer id and ban rather than by msisdn, again with
		/// lower-case keys.
		/// </summary>
		public async Task<GetFixedVoiceFreeResourcesResponse> GetFixedVoiceFreeResourcesAsync(string customerId, string ban, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("customerid", customerId);
			data.Add("ban", ban);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<GetFixedVoiceFreeResourcesResponse>(GET_FIXED_VOICE_FREE_RESOURCES, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Chooses the public or protected free-resources URL the same way as
		/// GetEligibleBundlesAsync.
		/// </summary>
		public async Task<GetFreeResourcesResponse> GetFreeResourcesAsync(string msisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			AddParamsVersion(data, 1);

			if (BaseService.ShouldUsePublicEndpoint())
			{
				return await RestService.PostAsync<GetFreeResourcesResponse>(GET_FREE_RESOURCES_PUBLIC, false, data, null, 0, viewName).ConfigureAwait(false);
			}
			else {
				return await RestService.PostAsync<GetFreeResourcesResponse>(GET_FREE_RESOURCES_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
			}
		}

		/// <summary>
		/// Starts an airtime transfer on the protected endpoint only. It sends the requestor, donor
		/// and recipient numbers plus a double amount, with the flag true.
		/// </summary>
		public async Task<InitiateTransferAirtimeResponse> InitiateTransferAirtimeAsync(string requestorMsdisdn, string donorMsdisdn, string recipentMsdisdn, double amount, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("requestor", requestorMsdisdn);
			data.Add("donor", donorMsdisdn);
			data.Add("recipient", recipentMsdisdn);
			data.Add("amount", amount);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<InitiateTransferAirtimeResponse>(INITIATE_TRANSFER_AIRTIME_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Sends the same four fields as InitiateTransferAirtimeAsync, but the amount is an int, so
		/// it is boxed as Int32 in the dictionary.
		/// </summary>
		public async Task<InitiateQueryTransferableResourcesResponse> InitiateQueryTransferableResourcesAsync(string requestorMsdisdn, string donorMsdisdn, string recipentMsdisdn, int amount, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("requestor", requestorMsdisdn);
			data.Add("donor", donorMsdisdn);
			data.Add("recipient", recipentMsdisdn);
			data.Add("amount", amount);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<InitiateQueryTransferableResourcesResponse>(INITIATE_QUERYTRANSFEABLERESOURCES_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Posts donor, recipient, resource and denomination to the protected transferData URL in
		/// one call and types the reply as CompleteTransferDataResponse. The resource and
		/// denomination strings are passed through unchanged.
		/// </summary>
		public async Task<CompleteTransferDataResponse> InitiateTransferDataAsync(string donorMsdisdn, string recipentMsdisdn, string resource, string denomination, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("donor", donorMsdisdn);
			data.Add("recipient", recipentMsdisdn);
			data.Add("resource", resource);
			data.Add("denomination", denomination);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<CompleteTransferDataResponse>(TRANSFER_DATA, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// This is the public form of InitiateTransferAirtimeAsync. It sends the same four fields,
		/// posts them to the public transferAirtime URL with the flag false, and reads the reply as
		/// a CompleteTransferAirtimeResponse.
		/// </summary>
		public async Task<CompleteTransferAirtimeResponse> InitiateTransferAirtimePublicAsync(string requestorMsdisdn, string donorMsdisdn, string recipentMsdisdn, double amount, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("requestor", requestorMsdisdn);
			data.Add("donor", donorMsdisdn);
			data.Add("recipient", recipentMsdisdn);
			data.Add("amount", amount);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<CompleteTransferAirtimeResponse>(INITIATE_TRANSFER_AIRTIME_PUBLIC, false, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Sends the requestor, donor, recipient and an int amount to the public
		/// CompleteQueryTransferableResourcesResponse URL with the flag false.
		/// </summary>
		public async Task<CompleteQueryTransferableResourcesResponse> InitiateQueryTransferableResourcesPublicAsync(string requestorMsdisdn, string donorMsdisdn, string recipentMsdisdn, int amount, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("requestor", requestorMsdisdn);
			data.Add("donor", donorMsdisdn);
			data.Add("recipient", recipentMsdisdn);
			data.Add("amount", amount);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<CompleteQueryTransferableResourcesResponse>(COMPLETE_QUERYTRANSFEABLERESOURCES_PUBLIC, false, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// The request carries only the otp and the params version. The public or protected URL is
		/// chosen the same way as in the other switching methods.
		/// </summary>
		public async Task<CompleteTransferAirtimeResponse> CompleteTransferAirtimeAsync(string otp, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("otp", otp);
			AddParamsVersion(data, 1);
            
			if (BaseService.ShouldUsePublicEndpoint())
			{
                return await RestService.PostAsync<CompleteTransferAirtimeResponse>(COMPLETE_TRANSFER_AIRTIME_PUBLIC, false, data, null, 0, viewName).ConfigureAwait(false);
			}
			else {
				return await RestService.PostAsync<CompleteTransferAirtimeResponse>(COMPLETE_TRANSFER_AIRTIME_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
			}


		}

		public async Task<string> BlacklistDeviceSimAsync(bool blacklistDevice, bool blacklistSim, string simNumber, string reasonForBlackListing, string contactNumber, bool requiresSimSwap, string viewName, string additionalInformation = "")
		{
		    return "";
		}

		/// <summary>
		/// Here and in SetOutOfBundleBehaviourAsync the number is sent under the key prirodexMSISDN
		/// rather than msisdn.
		/// </summary>
		public async Task<GetBundleBehaviourResponse> GetOutOfBundleBehaviourAsync(string msisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("prirodexMSISDN", msisdn);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<GetBundleBehaviourResponse>(GET_OUT_OF_BUNDLE_BEHAVIOUR, true, data, null, 0, viewName).ConfigureAwait(false);

		}

		/// <summary>
		/// newOOBoption is forwarded as a plain string. This method does not check which values are
		/// accepted.
		/// </summary>
		public async Task<SetBundleBehaviourResponse> SetOutOfBundleBehaviourAsync(string msisdn, string newOOBoption, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("prirodexMSISDN", msisdn);
			data.Add("newOOBoption", newOOBoption);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<SetBundleBehaviourResponse>(SET_OUT_OF_BUNDLE_BEHAVIOUR, true, data, null, 0, viewName).ConfigureAwait(false);

		}

		/// <summary>
		/// Keyed by subscriberMsisdn and posted with the flag true to the fixed history URL.
		/// </summary>
		public async Task<GetDoubleOptInHistoryResponse> GetDoubleOptInHistoryAsync(string subscriberMsisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("subscriberMsisdn", subscriberMsisdn);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<GetDoubleOptInHistoryResponse>(GET_DOUBLE_OPT_IN_HISTORY, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Forwards all four caller strings under matching keys as given. No field is defaulted or
		/// checked for null or empty.
		/// </summary>
		public async Task<RequestSubscriberOptOutResponse> RequestSubscriberOptOutAsync(string subscriberMsisdn, string partnerMsisdn, string partnerId, string tokenId, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("subscriberMsisdn", subscriberMsisdn);
			data.Add("partnerMsisdn", partnerMsisdn);
			data.Add("partnerId", partnerId);
			data.Add("tokenId", tokenId);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<RequestSubscriberOptOutResponse>(REQUEST_SUBSCRIBER_OPT_OUT, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// The subscriber's number goes under the serviceId key, and the caller's
		/// subscriberResponse is forwarded as given. Posts with the flag true.
		/// </summary>
		public async Task<RequestUpdateDoubleOptInStatusResponse> RequestUpdateDoubleOptInStatusAsync(string subscriberMsisdn, string transactionId, string partnerID, string subscriberResponse, string tokenId, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("serviceId", subscriberMsisdn);
			data.Add("transactionId", transactionId);
			data.Add("PatnerId", partnerID);
			data.Add("subscriberResponse", subscriberResponse);
			data.Add("tokenId", tokenId);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<RequestUpdateDoubleOptInStatusResponse>(REQUEST_UPDATE_DOUBLE_OPT_IN_STATUS, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Posts to the same URL as RequestUpdateDoubleOptInStatusAsync, but sets the
		/// subscriberResponse field to the literal yes and sends no partner id field.
		/// </summary>
		public async Task<RequestUpdateDoubleOptInStatusResponse> RequestUpdateDoubleOptInStatusAcceptAsync(string transactionId, string subscriberMsisdn, string subscriberResponse, string tokenId, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("transactionId", transactionId);
			data.Add("serviceId", subscriberMsisdn);
			data.Add("subscriberResponse", "yes");
			data.Add("tokenId", tokenId);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<RequestUpdateDoubleOptInStatusResponse>(REQUEST_UPDATE_DOUBLE_OPT_IN_STATUS, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// rechargeType is boxed as an int. This call never asks ShouldUsePublicEndpoint.
		/// </summary>
		public async Task<GetEmergencyTopUpEligibilityResponse> getEmergencyTopUpEligibilityAsync(string msisdn, int rechargeType, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			data.Add("rechargeType", rechargeType);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<GetEmergencyTopUpEligibilityResponse>(ADVANCE_TOPUPELIGIBILITY_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Builds an airtime-advance purchase request in which nameOfPurchase names what the
		/// advance is taken for.
		/// </summary>
		public async Task<PurchaseAdvanceResponse> getAdvanceAsync(string msisdn, int indicator, string amount, string bundleName, string simulation, string viewName)
        {
             
			// nameOfPurchase is Voice only when indicator is exactly 1. For example, indicator 1
			// sends Voice, while indicator 2 with bundleName X sends X, and it sends null if
			// bundleName is null.
			var nameofpurchase = "Voice";

			if (indicator != 1)
			{
				nameofpurchase = bundleName;}


			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			data.Add("airtimeIndicator", indicator);
			// loanAmount is forwarded as the caller's unparsed string, while airtimeIndicator goes
			// as an int.
			data.Add("loanAmount", amount);
			data.Add("nameOfPurchase", nameofpurchase);
			data.Add("Simulation", "false");
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<PurchaseAdvanceResponse>(PURCHASE_ADVANCE_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Sends only the msisdn to the protected registration URL with the flag true.
		/// </summary>
		public async Task<RegisterEmergencyTopupResponse> RegisterForEmergencyTopupAsync(string msisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			AddParamsVersion(data,1);

			return await RestService.PostAsync<RegisterEmergencyTopupResponse>(REGISTER_ADVANCE_PROTECTED, true,data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// startDate and endDate are strings, so their format is whatever the caller supplies.
		/// Nothing here parses or orders them.
		/// </summary>
		public async Task<GetAdvanceHistoryResponse> getAdvanceHistoryAsync(string msisdn, string startDate, string endDate, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			data.Add("startDate", startDate);
			data.Add("endDate", endDate);
			AddParamsVersion(data,1);

			return await RestService.PostAsync<GetAdvanceHistoryResponse>(ADVANCE_HISTORY_PROTECTED, true,data, null, 0, viewName).ConfigureAwait(false);
		}

        /// <summary>
        /// Looks the product up by productId rather than msisdn and posts with the flag true.
        /// </summary>
        public async Task<GetProductResponse> GetProductAsync(string productId, string viewName)
        {
			var data = new Dictionary<string, object>();
			data.Add("productId", productId);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<GetProductResponse>(GET_PRODUCT, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Unlike the POST methods, this issues a GET whose whole query sits in the URL built by
		/// FormatCoverageRequest. It passes the flag false and no body dictionary.
		/// </summary>
		public async Task<CheckCoverageResponse> CheckAddressCoverageAsync(string toAddress, GoogleMapsHelpers.LatLong latLong, string viewName, string amid)
		{
			return await RestService.GetAsync<CheckCoverageResponse>(FormatCoverageRequest(toAddress, latLong, amid), false, null, null,viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Assembles the coverage query URL by string concatenation. toAddress must not be null,
		/// because Trim is called on it directly.
		/// </summary>
		private static string FormatCoverageRequest(string toAddress, GoogleMapsHelpers.LatLong latLong,string amid)
		{
			// Trims the address, drops commas and turns spaces into %20. For example, " 12 Main
			// St, Town " becomes 12%20Main%20St%20Town.
			var addressFormatted = toAddress.Trim().Replace(",", "").Replace(" ", "%20");
			// ToString uses the current culture, which may write a decimal comma. The Replace
			// calls below turn it into a point, so 52,37 becomes 52.37 in the URL.
			var latstr = latLong.Lat.ToString();
			var longstr = latLong.Long.ToString();
			latstr = latstr.Replace(",", ".");
			longstr = longstr.Replace(",", ".");
			string coverageRequest;
			// A null or empty amid gives a ROOFTOP accuracy query without an AMID parameter. Any
			// other amid is appended as given with VERIFIED accuracy.
			if (StringExtensions.IsNullOrEmpty(amid))
			{
				coverageRequest = "http://gis.carrier.example/apps/api/ucmTechAPI?LAT=" + latstr + "&LON=" + longstr + "&ADDRESS=" + addressFormatted + "&GCACCURACY=ROOFTOP&SEQUENCE_ID=1";
			}
			else
			{
				coverageRequest = "http://gis.carrier.example/apps/api/ucmTechAPI?LAT=" + latstr + "&LON=" + longstr + "&ADDRESS=" + addressFormatted + "&AMID=" + amid + "&GCACCURACY=VERIFIED&SEQUENCE_ID=1";
			}

			return coverageRequest;
		}

		/// <summary>
		/// startDate is stored as a boxed DateTime, so its wire format is decided by RestService's
		/// serialisation.
		/// </summary>
		public async Task<GetISPRechargeEligibilityResponse> GetISPRechargeEligibilityAsync(string ispAccessUserName, DateTime startDate, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("ispAccessUserName", ispAccessUserName);
			data.Add("startDate", startDate);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<GetISPRechargeEligibilityResponse>(GET_ISP_RECHARGE_ELIGIBILITY, true, data, null, 0, viewName).ConfigureAwait(false);
		}

		/// <summary>
		/// Describes the request with flag keys whose values are empty strings: one for the product
		/// type and one for the plan type.
		/// </summary>
		public async Task<FeasibilityMatrixResponse> GetFeasibilityMatrixAsync(string msisdn, ProductType productType, PlanType planType, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);

			// Each listed product type adds one key. An enum value that is not listed adds no key,
			// so the request then has no product flag.
			switch (productType)
			{
				case ProductType.Mobile:
					data.Add("mobile", "");
					break;
				case ProductType.FixedLine:
					data.Add("fixed", "");
					break;
				case ProductType.FixedLineLookALike:
					data.Add("fl", "");
					break;
				case ProductType.ISP:
					data.Add("isp", "");
					break;
			}

			// Plan types work the same way. For example, Mobile with Postpaid yields the keys
			// msisdn, mobile and postpaid before the version is added.
			switch (planType)
			{
				case PlanType.Prepaid:
					data.Add("prepaid", "");
					break;
				case PlanType.Postpaid:
					data.Add("postpaid", "");
					break;
				case PlanType.Hybrid:
					data.Add("hybrid", "");
					break;
			}

			// AddParamsVersion runs after both switches, so the version is stored in the same
			// dictionary as the flags.
			AddParamsVersion(data, 1);

			// Picks the public or protected feasibility URL, with the flag false or true, as in
			// the other switching methods.
			if (BaseService.ShouldUsePublicEndpoint())
			{
				return await RestService.PostAsync<FeasibilityMatrixResponse>(GET_FEASIBILITY_MATRIX_PUBLIC, false, data, null, 0, viewName);
			}
			else
			{
				return await RestService.PostAsync<FeasibilityMatrixResponse>(GET_FEASIBILITY_MATRIX_PROTECTED, true, data, null, 0, viewName);
			}
		}

		/// <summary>
		/// Protected-only lookup keyed by msisdn and posted with the flag true.
		/// </summary>
		public async Task<SubscriberProductsResponse> getSubscriberProductsAsync(string msisdn, string viewName)
		{
			var data = new Dictionary<string, object>();
			data.Add("msisdn", msisdn);
			AddParamsVersion(data, 1);

			return await RestService.PostAsync<SubscriberProductsResponse>(SUBSCRIBER_PRODUCTS_PROTECTED, true, data, null, 0, viewName).ConfigureAwait(false);
		}
}

}
