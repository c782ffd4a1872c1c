/*
 * Wraps the products and customer service clients for the app's screens. Each public method
 * forwards its arguments to one service call, usually passes the reply through the base-class
 * response check, and returns the reply, one field of it, or a model built from it. The richer
 * paths parse nested bundle JSON, turn contract date attributes into month counts, and fold
 * free-resource lists into one usage summary per product type. The two private Map overloads do
 * the folding and format amounts with the injected size formatter. Two methods also touch the
 * Akavache in-memory cache: one drops cached service and account lists, and one stores feasibility
 * options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Globalization;
using ZentaNo.Enumerations;
using ZentaNo.Extensions;
using ZentaNo.Helpers;
using static ZentaNo.Helpers.GoogleMapsHelpers;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.Services;
using ZentaNo.ViewModels;
using System.Collections.ObjectModel;
using Akavache;
using Newtonsoft.Json;
using AutoMapper;
using static ZentaNo.Responses.GetEligibleBundlesResponse;
using static ZentaNo.Helpers.DataSizeFormatter;
using ZentaNo.Interfaces;

namespace ZentaNo.Managers
{
	/// <summary>
	/// Dependencies arrive through the constructor and are kept in get-only properties, except
	/// UserAccountManager. Its public setter lets it be replaced after construction, and
	/// GetMoveLineProductsAsync reads whichever instance is set at call time.
	/// </summary>
	public class ProductsManager : BaseManager, IProductsManager
	{
		public IProductsService ProductsService { get; }
        public ICustomerService CustomerService { get; }
        public IDataSizeFormatter DataSizeFormatter { get; }
        public ISettingsManager SettingsManager { get; }
		public IUserAccountManager UserAccountManager { get; set; }

        public ProductsManager(IProductsService productsService, ICustomerService customerService, IDataSizeFormatter dataSizeFormatter, ISettingsManager settingsManager, IUserAccountManager userAccountManager)
		{
			ProductsService = productsService;
			CustomerService = customerService;
            this.DataSizeFormatter = dataSizeFormatter;
            this.SettingsManager = settingsManager;
			this.UserAccountManager = userAccountManager;
		}

		/// <summary>
		/// The reply carries the bundle tree as raw JSON in NodeChildren. This expands it in place,
		/// up to two levels deep, into typed BundleType and Bundle lists and returns the top-level
		/// list of the first payload entry.
		/// </summary>
		public async Task<List<BundleType>> GetEligibleBundlesAsync(string msisdn, string viewName)
		{
			var result = await ProductsService.GetEligibleBundlesAsync(msisdn, viewName);

			CheckServiceResponse(result);

			// Only the first payload entry is expanded; any further entries are left untouched.
			if (result.Payload[0] != null) 
			{
				// NodeChildren is turned back into JSON text with ToString and deserialized,
				// replacing whatever BundleTypes held before.
				result.Payload[0].BundleTypes = JsonConvert.DeserializeObject<List<BundleType>>(result.Payload[0].NodeChildren.ToString());
				foreach(var bundleType in result.Payload[0].BundleTypes)
				{
					try 
					{
						// Types without products are read as groups whose children are further
						// bundle types. Types with products keep their current BundleTypes list.
						if(!bundleType.HasProducts) 
							bundleType.BundleTypes = JsonConvert.DeserializeObject<List<BundleType>>(bundleType.NodeChildren.ToString());

						// Each child type then has its own children read as concrete bundles,
						// giving the shape group, type, bundle.
						foreach(var bt1 in bundleType.BundleTypes) 
						{
							bt1.Bundles = JsonConvert.DeserializeObject<List<Bundle>>(bt1.NodeChildren.ToString());
						}
					}
					catch 
					{
						// Any exception from the nested parse, including one from a null child
						// list, lands here, and the node's children are read as bundles directly
						// instead. If that parse fails too, the bundle type stays as it is and the
						// loop moves on.
						try 
						{
							bundleType.Bundles = JsonConvert.DeserializeObject<List<Bundle>>(bundleType.NodeChildren.ToString());
						}
						catch {
							
						}
					}
				}
				return result.Payload[0].BundleTypes;
			}
			return result.Payload[0].BundleTypes;
		}

		/// <summary>
		/// The full purchase reply is returned after the base-class check, so callers read its
		/// payload fields themselves.
		/// </summary>
		public async Task<PurchaseBundleResponse> PurchaseBundleAsync(string msisdn, string bundleRef, string viewName)
		{
			var result = await ProductsService.PurchaseBundleAsync(msisdn, bundleRef, viewName);

			CheckServiceResponse(result);

			return result;
		}

		/// <summary>
		/// Only the customer-facing message of the reply goes back to the caller.
		/// </summary>
		public async Task<string> RedeemVoucherAsync(string msisdn, string voucherNumber, string viewName)
		{
			var result = await ProductsService.RedeemVoucherAsync(msisdn, voucherNumber, viewName);

			CheckServiceResponse(result);

			return result.FriendlyCustomerMessage;
		}

		/// <summary>
		/// Reads the double opt-in history and maps its Type entries through AutoMapper's static
		/// Mapper, so a mapping to ContentServicesViewModel must be configured before this runs.
		/// </summary>
		public async Task<List<ContentServicesViewModel>> GetContentServicesAsync(string subscriberMsisdn, string viewName)
		{
			var result = await ProductsService.GetDoubleOptInHistoryAsync(subscriberMsisdn, viewName);

			CheckServiceResponse(result);

			return global::AutoMapper.Mapper.Map<List<ContentServicesViewModel>>(result.Payload.Type);
		}

		/// <summary>
		/// Reads the contract period from the product's flexible attributes; attribute names are
		/// matched by lowercasing them first.
		/// </summary>
		public async Task<AccountDetailsModel> GetAccountDetailsAsync(string productId, string viewName)
		{
			var response = await this.ProductsService.GetProductAsync(productId, viewName);
			const string packageDateFormat = "dd/MM/yyyy HH:mm:ff";
			// RLC_Commitment Period End Date, RLC_Commitment Period Start Date
			var dateEndString = response.Payload.FlexibleAttributes.FirstOrDefault(x => x.Name.ToLower() == "rlc_commitment period end date")?.Value.Substring(0,19);
			// Both values are cut to their first 19 characters, the exact length of
			// packageDateFormat. A missing attribute yields null through the ?. operator, while a
			// value shorter than 19 characters makes Substring throw ArgumentOutOfRangeException.
			var dateStartString = response.Payload.FlexibleAttributes.FirstOrDefault(x => x.Name.ToLower() == "rlc_commitment period start date")?.Value.Substring(0,19);

			// If either date is missing, the call ends with a FriendlyPrirodexException carrying a
			// readable message.
			if (string.IsNullOrEmpty(dateStartString) || string.IsNullOrEmpty(dateEndString))
			{
				throw new FriendlyPrirodexException("Unable to determine contract period.");
			}

			// With the invariant culture, ParseExact throws FormatException whenever the
			// 19-character prefix does not match the format exactly.
			var dateEnd = DateTime.ParseExact(dateEndString, packageDateFormat, CultureInfo.InvariantCulture);
			var dateStart = DateTime.ParseExact(dateStartString, packageDateFormat, CultureInfo.InvariantCulture);

			// Month counts use only year and month and ignore the day. A start in month 3 of one
			// year, with today in month 5 of the next, gives 12 + 2 = 14 complete months. An end
			// in month 3 two years after the start gives 24 total. RenewalDate is always 22 months
			// after the start date.
			return new AccountDetailsModel
			{
				MonthsComplete = ((DateTime.Today.Year - dateStart.Year) * 12) + (DateTime.Today.Month - dateStart.Month),
				MonthsTotal = ((dateEnd.Year - dateStart.Year) * 12) + dateEnd.Month - dateStart.Month,
				ExpiryDate = dateEnd,
				RenewalDate = dateStart.AddMonths(22)
			};
		}

		/// <summary>
		/// The reply is returned without the base-class check, so the caller gets it whatever its
		/// status.
		/// </summary>
		public async Task<MaxCreditSpendLimitResponse> GetMaxCreditSpendLimitAsync(string serviceId, string version, string viewName)
		{
			return await ProductsService.GetMaxCreditSpendLimitAsync(serviceId, version, viewName);
		}

		/// <summary>
		/// Sends the amount for the number and hands back the service's customer-facing message.
		/// </summary>
		public async Task<string> SetAdditionalSpendLimitAsync(string msisdn, double amount, string viewName)
		{
			var response = await ProductsService.SetAdditionalSpendLimitAsync(msisdn, amount, viewName);

			CheckServiceResponse(response);

			return response.FriendlyCustomerMessage;
		}

		/// <summary>
		/// Same shape as SetAdditionalSpendLimitAsync, but for the permanent limit.
		/// </summary>
		public async Task<string> SetPermanentSpendLimitAsync(string msisdn, double amount, string viewName)
		{
			var response = await ProductsService.SetPermanentSpendLimitAsync(msisdn, amount, viewName);
			
			CheckServiceResponse(response);

			return response.FriendlyCustomerMessage;
		}

		/// <summary>
		/// ConfigureAwait(false) lets the remainder run off the captured context; nothing after the
		/// await depends on that context.
		/// </summary>
		public async Task<QueryTransferableResourcesResponse> GetQueryTransferableResourcesAsync(string donorMsdisdn, string recipentMsdisdn, string viewName)
		{
			var response = await ProductsService.GetQueryTransferableResourcesAsync(donorMsdisdn, recipentMsdisdn, viewName).ConfigureAwait(false);

			CheckServiceResponse(response);

			return response;
		}

		/// <summary>
		/// The Access list of the usage reply goes through the internet-data Map overload, which
		/// sums active quotas and formats them as data sizes.
		/// </summary>
		public async Task<BaseResourceModel> GetPrirodexInternetServiceUsageAsync(string serviceId, ServiceName serviceName, string viewName)
		{
			var response = await ProductsService.GetPrirodexInternetServiceUsageAsync(serviceId, serviceName, viewName).ConfigureAwait(false);

			CheckServiceResponse(response);

			return Map(response.Payload.Access);
		}

		/// <summary>
		/// Copies the four spend-limit figures into a model of their own, so callers are not tied
		/// to the reply type.
		/// </summary>
		public async Task<SpendLimitsModel> GetSpendLimitsAsync(string msisdn, string viewName)
		{
			var response = await this.ProductsService.GetSpendLimitsAsync(msisdn, viewName);

			CheckServiceResponse(response);

			return new SpendLimitsModel
			{
				AdditionalSpendLimit = response.SpendLimits.AdditionalSpendLimit,
				CurrentSpendLimit = response.SpendLimits.CurrentSpendLimit,
				PermanentSpendLimit = response.SpendLimits.PermanentSpendLimit,
				UsedSpendLimit = response.SpendLimits.UsedSpendLimit
			};
		}

        /// <summary>
        /// Free resources are mapped to GetFreeResourceModel entries, the same conversion
        /// GetNearestUseOrDoneResourceAsync repeats inline for its branches.
        /// </summary>
        public async Task<List<GetFreeResourceModel>> GetFreeResourcesAsync(string msisdn, string viewName)
		{
			var result = await this.ProductsService.GetFreeResourcesAsync(msisdn, viewName).ConfigureAwait(false);

			CheckServiceResponse(result);

			return Mapper.Map<List<GetFreeResourceModel>>(result.Payload);
		}

		/// <summary>
		/// The Initiate methods here and InitiateTransferDataAsync all forward to the matching
		/// service call and return its reply after the base-class check.
		/// CompleteTransferAirtimeAsync takes an otp value to finish the airtime flow.
		/// </summary>
		public async Task<InitiateTransferAirtimeResponse> InitiateTransferAirtimeAsync(string requestor, string donor, string recipient, int amount, string viewName)
		{
			var result = await ProductsService.InitiateTransferAirtimeAsync(requestor, donor, recipient, amount, viewName);

			CheckServiceResponse(result);

			return result;
		}

		public async Task<InitiateQueryTransferableResourcesResponse> InitiateQueryTransferableResourcesAsync(string requestor, string donor, string recipient, int amount, string viewName)
		{
			var result = await ProductsService.InitiateQueryTransferableResourcesAsync(requestor, donor, recipient, amount, viewName);

			CheckServiceResponse(result);

			return result;
		}

		public async Task<CompleteQueryTransferableResourcesResponse> InitiateQueryTransferableResourcesPublicAsync(string requestor, string donor, string recipient, int amount, string viewName)
		{
			var result = await ProductsService.InitiateQueryTransferableResourcesPublicAsync(requestor, donor, recipient, amount, viewName);

			CheckServiceResponse(result);

			return result;
		}

		public async Task<CompleteTransferAirtimeResponse> InitiateTransferAirtimePublicAsync(string requestor, string donor, string recipient, int amount, string viewName)
		{
			var result = await ProductsService.InitiateTransferAirtimePublicAsync(requestor, donor, recipient, amount, viewName);

			CheckServiceResponse(result);

			return result;
		}

		public async Task<CompleteTransferDataResponse> InitiateTransferDataAsync(string donor, string recipient, string resource, string denomination, string viewName)
		{
			var result = await ProductsService.InitiateTransferDataAsync(donor, recipient, resource, denomination, viewName);
			
			CheckServiceResponse(result);
			
			return result;
		}

		/// <summary>
		/// Only the TransferAirtime flag of the reply payload is returned.
		/// </summary>
		public async Task<bool> CompleteTransferAirtimeAsync(string otp, string viewName)
		{
			var result = await ProductsService.CompleteTransferAirtimeAsync(otp, viewName);

			CheckServiceResponse(result);

			return result.Payload.TransferAirtime;
		}

		/// <summary>
		/// Once the rename has passed the base-class check, the in-memory cache entries for
		/// associated services and associated accounts are removed, so the cache no longer holds
		/// lists carrying the old friendly name.
		/// </summary>
		public async Task UpdateAccountServiceFriendlyNameAsync(string type, string banOrServiceNumber, string friendlyName, string viewName)
		{
            var response = await CustomerService.UpdateAccountServiceFriendlyNameAsync(type, banOrServiceNumber, friendlyName, viewName);

            CheckServiceResponse(response);

            await BlobCache.InMemory.Invalidate(Constants.CacheConstants.GetCustomerAssociatedServices);
            await BlobCache.InMemory.Invalidate(Constants.CacheConstants.GetCustomerAssociatedAccounts);
        }

		/// <summary>
		/// Makes no service call: the given associated services are mapped straight to product view
		/// models and returned in a task that has already completed.
		/// </summary>
		public async Task<List<MyProductItemViewModel>> GetAssociatedProductsAsync(List<GetCustomerAssociatedServicesResponse.AssociatedServices> associatedServices)
		{
			return Mapper.Map<List<MyProductItemViewModel>>(associatedServices);
		}

		/// <summary>
		/// Builds a minutes summary for a fixed-voice account from two optional sections of the
		/// reply. Both are appended into one list, quota details first, before mapping.
		/// </summary>
		public async Task<BaseResourceModel> GetFixedVoiceFreeResourcesAsync(string customerId, string ban, string viewName)
		{
            var response = await ProductsService.GetFixedVoiceFreeResourcesAsync(customerId, ban, viewName).ConfigureAwait(false);

			CheckServiceResponse(response);

			var freeMinutesDetails = new List<FixedVoiceFreeResourcesModel>();

			// Quota details arrive as name/value pairs, and each field is looked up by its
			// lowercased name. A missing name makes FirstOrDefault return null, so .Value throws
			// NullReferenceException. A numeric value that does not parse under the invariant
			// culture throws FormatException.
			if (response?.Payload?.FreeResourceDetail?.QuotasDetail != null && response.Payload?.FreeResourceDetail?.QuotasDetail.Count > 0)
			{
				freeMinutesDetails.AddRange(response.Payload.FreeResourceDetail.QuotasDetail.Select(rawQuota => new FixedVoiceFreeResourcesModel
				{
					PerformanceIndicator = rawQuota.PerformanceIndicator,
					OfferName = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "offer name").Value,
					UOM = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "uom").Value,
					Quota = double.Parse(rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "quota").Value, CultureInfo.InvariantCulture),
					UtilizedQuota = double.Parse(rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "utilized quota").Value, CultureInfo.InvariantCulture),
					RemainingQuota = double.Parse(rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "remaining quota").Value, CultureInfo.InvariantCulture),
					OfferId = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "offer id").Value,
					BillingArrangement = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "billing arrangement").Value,
					PayChannel = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "pay channel").Value,
					ItemId = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "item id").Value,
					Role = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "role").Value,
					OfferInstance = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "offer instance").Value,
					RolledQuotaFromPreviousMonth = double.Parse(rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "rolled quota from previous month").Value, CultureInfo.InvariantCulture),
					AllowanceType = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "allowance type").Value,
					SubscriberNumber = rawQuota.QuotaDetails.FirstOrDefault(x => x.Name.ToLowerInvariant() == "subscriber no").Value
				}));
			}

            // Free-minute entries already carry typed totals, and remaining is derived as allowed
            // minus used: 100 allowed with 35 used gives 65.
            if (response?.Payload?.FreeResourceDetail?.FreeMinutesDetail != null && response.Payload?.FreeResourceDetail?.FreeMinutesDetail.Count > 0)
			{
				freeMinutesDetails.AddRange(response.Payload.FreeResourceDetail.FreeMinutesDetail.Select(rawQuota => new FixedVoiceFreeResourcesModel
				{
					OfferName = rawQuota.PricePlanDescrption,
					UOM = rawQuota.Uom,
					Quota = rawQuota.AllowedTotal,
					UtilizedQuota = rawQuota.UsedTotal,
					RemainingQuota = rawQuota.AllowedTotal - rawQuota.UsedTotal,
					SubscriberNumber = rawQuota.Dn
				}));
			}

			// The combined list, or an empty one when neither section is present, is summed and
			// formatted by the minutes Map overload.
			return Map(freeMinutesDetails);
		}

		/// <summary>
		/// Returns one usage summary chosen by product type: fixed line, fixed-line look-alike,
		/// ISP, or the final block for every other type. Each branch returns, so only one service
		/// path runs per call.
		/// </summary>
		public async Task<MyProductItemSummary> GetNearestUseOrDoneResourceAsync(ProductType type, string msisdn, string viewName, string customerId = "", string ban = "", string productId = "")
		{
			if (type == ProductType.FixedLine)
			{
				// Fixed line reuses the fixed-voice mapping: Measure is fixed to Minutes and Count
				// is the number of mapped bundles.
				var response = await GetFixedVoiceFreeResourcesAsync(customerId, ban, viewName).ConfigureAwait(false);

				return new MyProductItemSummary
				{
					Measure = "Minutes",
					TotalAmount = response.TotalAmount,
					RemainingAmount = response.LeftAmount,
					UsedAmount = response.UsedAmount,
					Count = response.Bundles.Count,
					IsUnlimited = false
				};
			}

			if (type == ProductType.FixedLineLookALike)
			{
                var serviceResponse = await this.ProductsService.GetFreeResourcesAsync(msisdn, viewName).ConfigureAwait(false);

				CheckServiceResponse(serviceResponse);

                var result = Mapper.Map<List<GetFreeResourceModel>>(serviceResponse.Payload);

				// Free-resource type codes that this branch strips from the list before building
				// its data summary.
				var excluded = new List<string>
				{
					"5124",
					"5749",
					"5135",
					"5136",
					"5149",
					"5177",
				};

				// A null mapping result is reported as having no resources.
				if (result == null) return new MyProductItemSummary { HasNoResources = true};

                // Service categories are tried in a fixed order, GPRS, then VOICE/VIDEO, WLAN and
                // SMS/MMS, and the first one present wins. Names are compared upper-cased.
                if (result.Any(p => p.Service.ToUpper().Equals("GPRS")))
				{
					// Exclusion runs over the whole list, and the summary below sums every
					// remaining entry, whatever its service. Code and Measure come from the first
					// remaining entry, so a list emptied by the removal makes result[0] throw
					// ArgumentOutOfRangeException.
					result.RemoveAll(x => excluded.Any(y => y.Equals(x.SubscriberFreeResource.Type)));
					// Total is remaining plus used, so 2 left and 3 used give 5. ExpiryDate is the
					// entry's own date only when exactly one entry is summed, otherwise the
					// current time. IsUnlimited is true if any entry is unlimited.
					return new MyProductItemSummary
					{
						Code = result[0].SubscriberFreeResource.Type,
						Measure = result[0].SubscriberFreeResource.Measure,
						RemainingAmount = result.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount),
						UsedAmount = result.Sum(p => p.SubscriberFreeResource.UsedAmount),
						TotalAmount = result.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount) + result.Sum(p => p.SubscriberFreeResource.UsedAmount),
						Count = result.Count,
						ExpiryDate = result.Count == 1 ? result[0].SubscriberFreeResource.ExpiryDate : DateTime.Now,
						IsUnlimited = result.Any(p => p.SubscriberFreeResource.IsUnlimited)
					};
				}

				// Voice and video amounts are normalised to minutes. MINUTES entries are added as
				// they are and SECONDS entries are divided by 60, so 10 minutes left plus 120
				// seconds left give 12. Entries in any other measure count toward Count but add
				// nothing to the amounts.
				if (result.Any(p => p.Service.ToUpper() == "VOICE/VIDEO"))
				{
					var voiceVideoResources = result.Where(p => p.Service.ToUpper() == "VOICE/VIDEO").ToList();
					double remainingAmount = 0;
					double usedAmount = 0;
					const string measure = "MINUTES";
					var minutes = voiceVideoResources.Where(x => x.SubscriberFreeResource.Measure.ToUpper() == "MINUTES").ToList();
					var seconds = voiceVideoResources.Where(x => x.SubscriberFreeResource.Measure.ToUpper() == "SECONDS").ToList();
					if (minutes != null && minutes.Count > 0)
					{
						remainingAmount = minutes.Sum(a => (double)a.SubscriberFreeResource.TotalRemainingAmount);
						usedAmount = minutes.Sum(a => (double)a.SubscriberFreeResource.UsedAmount);
					}
					if (seconds != null && seconds.Count > 0)
					{
						remainingAmount += seconds.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount / 60);
						usedAmount += seconds.Sum(a => a.SubscriberFreeResource.UsedAmount / 60);
					}
					return new MyProductItemSummary
					{
						Measure = measure,
						RemainingAmount = remainingAmount,
						UsedAmount = usedAmount,
						TotalAmount = remainingAmount + usedAmount,
						Count = voiceVideoResources.Count,
						ExpiryDate = voiceVideoResources.Count == 1 ? voiceVideoResources[0].SubscriberFreeResource.ExpiryDate : DateTime.Now,
						IsUnlimited = voiceVideoResources.Any(p => p.SubscriberFreeResource.IsUnlimited)
					};
				}


				// WLAN takes its measure from the first WLAN entry and sums all WLAN entries
				// without unit conversion.
				if (result.Any(p => p.Service.ToUpper() == "WLAN"))
				{
					var wlanResources = result.Where(p => p.Service.ToUpper() == "WLAN").ToList();
					return new MyProductItemSummary
					{
						Measure = wlanResources[0].SubscriberFreeResource.Measure,
						RemainingAmount = wlanResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount),
						UsedAmount = wlanResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
						TotalAmount = wlanResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount) + wlanResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
						Count = wlanResources.Count,
						ExpiryDate = wlanResources.Count == 1 ? wlanResources[0].SubscriberFreeResource.ExpiryDate : DateTime.Now,
						IsUnlimited = wlanResources.Any(p => p.SubscriberFreeResource.IsUnlimited)
					};
				}

				// SMS/MMS follows the same pattern as WLAN: first entry's measure, plain sums,
				// single-entry expiry.
				if (result.Any(p => p.Service.ToUpper() == "SMS/MMS"))
				{
					var smsMmsResources = result.Where(p => p.Service.ToUpper() == "SMS/MMS").ToList();
					return new MyProductItemSummary
					{
						Measure = smsMmsResources[0].SubscriberFreeResource.Measure,
						RemainingAmount = smsMmsResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount),
						UsedAmount = smsMmsResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
						TotalAmount = smsMmsResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount) + smsMmsResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
						Count = smsMmsResources.Count,
						ExpiryDate = smsMmsResources.Count == 1 ? smsMmsResources[0].SubscriberFreeResource.ExpiryDate : DateTime.Now,
						IsUnlimited = smsMmsResources.Any(p => p.SubscriberFreeResource.IsUnlimited)
					};
				}

				// None of the four categories is present, so the product is flagged as having no
				// resources.
				return new MyProductItemSummary
				{
					HasNoResources = true
				};
			}

			// ISP products first look up the access user name attribute, then pass it as the
			// service id to the usage call with ServiceName.Email. A missing name throws from
			// GetProductEmailAddressAsync before any usage call.
			if (type == ProductType.ISP)
			{
				var accessUserName = await GetProductEmailAddressAsync(productId, viewName).ConfigureAwait(false);

				var serivce = await GetPrirodexInternetServiceUsageAsync(accessUserName, ServiceName.Email, viewName);

				return new MyProductItemSummary
				{
					Measure = serivce.UnitOfMeasureForLeftAmount,
					TotalAmount = serivce.TotalAmount,
					RemainingAmount = serivce.LeftAmount,
					UsedAmount = serivce.UsedAmount,
					Count = serivce.Bundles.Count,
					IsUnlimited = serivce.IsUnlimited
				};
			}

			{
                // Fallback for every other product type: the same fetch and mapping as the
                // look-alike branch, but with no exclusion list.
                var serviceResponse = await this.ProductsService.GetFreeResourcesAsync(msisdn, viewName ).ConfigureAwait(false);

				CheckServiceResponse(serviceResponse);

                var result = Mapper.Map<List<GetFreeResourceModel>>(serviceResponse.Payload);

				if (result == null) return new MyProductItemSummary { HasNoResources = true};

				if (result.Any(p => p.Service.ToUpper() == "GPRS"))
				{
					// A data summary is built only when some entry, of any service, carries one of
					// the listed type codes. Otherwise control falls through to the voice, WLAN
					// and SMS checks even though GPRS entries exist.
					if ((result.Any(p => p.SubscriberFreeResource.Type == "aggregated")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5022")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5002")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5029")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5119")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5044")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5118")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5150")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5127")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5164")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5163")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5162")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5081")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5042")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5045")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5174")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5175")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5177")) ||
						(result.Any(p => p.SubscriberFreeResource.Type == "5149")))
					{
						// Keeps only GPRS entries that carry a listed code; the measure comes from
						// the first of them.
						var gprsResources = result.Where(p => p.Service.ToUpper() == "GPRS" &&
						(p.SubscriberFreeResource.Type == "aggregated" ||
						p.SubscriberFreeResource.Type == "5022" ||
						p.SubscriberFreeResource.Type == "5002" ||
						p.SubscriberFreeResource.Type == "5029" ||
						p.SubscriberFreeResource.Type == "5119" ||
						p.SubscriberFreeResource.Type == "5044" ||
						p.SubscriberFreeResource.Type == "5118" ||
						p.SubscriberFreeResource.Type == "5150" ||
						p.SubscriberFreeResource.Type == "5127" ||
						p.SubscriberFreeResource.Type == "5164" ||
						p.SubscriberFreeResource.Type == "5163" ||
						p.SubscriberFreeResource.Type == "5162" ||
						p.SubscriberFreeResource.Type == "5081" ||
						p.SubscriberFreeResource.Type == "5042" ||
						p.SubscriberFreeResource.Type == "5045" ||
						p.SubscriberFreeResource.Type == "5174" ||
						p.SubscriberFreeResource.Type == "5175" ||
						p.SubscriberFreeResource.Type == "5177" ||
						p.SubscriberFreeResource.Type == "5149")).ToList();
						return new MyProductItemSummary
						{
							Measure = gprsResources[0].SubscriberFreeResource.Measure,
							RemainingAmount = gprsResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount),
							UsedAmount = gprsResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
							TotalAmount = gprsResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount) + gprsResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
							Count = gprsResources.Count,
							ExpiryDate = gprsResources.Count == 1 ? gprsResources[0].SubscriberFreeResource.ExpiryDate : DateTime.Now,
							IsUnlimited = gprsResources.Any(p => p.SubscriberFreeResource.IsUnlimited)
						};
					}
				}

				// Same minutes and seconds normalisation as in the look-alike branch.
				if (result.Any(p => p.Service.ToUpper() == "VOICE/VIDEO"))
				{
					var voiceVideoResources = result.Where(p => p.Service.ToUpper() == "VOICE/VIDEO").ToList();
					double remainingAmount = 0;
					double usedAmount = 0;
					const string measure = "MINUTES";
					var minutes = voiceVideoResources.Where(x => x.SubscriberFreeResource.Measure.ToUpper() == "MINUTES").ToList();
					var seconds = voiceVideoResources.Where(x => x.SubscriberFreeResource.Measure.ToUpper() == "SECONDS").ToList();
					if (minutes != null && minutes.Count > 0)
					{
						remainingAmount = minutes.Sum(a => (double)a.SubscriberFreeResource.TotalRemainingAmount);
						usedAmount = minutes.Sum(a => (double)a.SubscriberFreeResource.UsedAmount);
					}
					if (seconds != null && seconds.Count > 0)
					{
						remainingAmount += seconds.Sum(a => a.SubscriberFreeResource.TotalRemainingAmount / 60);
						usedAmount += seconds.Sum(a => a.SubscriberFreeResource.UsedAmount / 60);
					}
					return new MyProductItemSummary
					{
						Measure = measure,
						RemainingAmount = remainingAmount,
						UsedAmount = usedAmount,
						TotalAmount = remainingAmount + usedAmount,
						Count = voiceVideoResources.Count,
						ExpiryDate = voiceVideoResources.Count == 1 ? voiceVideoResources[0].SubscriberFreeResource.ExpiryDate : DateTime.Now,
						IsUnlimited = voiceVideoResources.Any(p => p.SubscriberFreeResource.IsUnlimited)
					};
				}


				if (result.Any(p => p.Service.ToUpper() == "WLAN"))
				{
					var wlanResources = result.Where(p => p.Service.ToUpper() == "WLAN").ToList();
					return new MyProductItemSummary
					{
						Measure = wlanResources[0].SubscriberFreeResource.Measure,
						RemainingAmount = wlanResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount),
						UsedAmount = wlanResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
						TotalAmount = wlanResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount) + wlanResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
						Count = wlanResources.Count,
						ExpiryDate = wlanResources.Count == 1 ? wlanResources[0].SubscriberFreeResource.ExpiryDate : DateTime.Now,
						IsUnlimited = wlanResources.Any(p => p.SubscriberFreeResource.IsUnlimited)
					};
				}

				if (result.Any(p => p.Service.ToUpper() == "SMS/MMS"))
				{
					var smsMmsResources = result.Where(p => p.Service.ToUpper() == "SMS/MMS").ToList();
					return new MyProductItemSummary
					{
						Measure = smsMmsResources[0].SubscriberFreeResource.Measure,
						RemainingAmount = smsMmsResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount),
						UsedAmount = smsMmsResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
						TotalAmount = smsMmsResources.Sum(p => p.SubscriberFreeResource.TotalRemainingAmount) + smsMmsResources.Sum(p => p.SubscriberFreeResource.UsedAmount),
						Count = smsMmsResources.Count,
						ExpiryDate = smsMmsResources.Count == 1 ? smsMmsResources[0].SubscriberFreeResource.ExpiryDate : DateTime.Now,
						IsUnlimited = smsMmsResources.Any(p => p.SubscriberFreeResource.IsUnlimited)
					};
				}

				return new MyProductItemSummary
				{
					HasNoResources = true
				};
			}
		}

		/// <summary>
		/// Returned as object without the base-class check, so the caller must know the reply's
		/// shape.
		/// </summary>
		public async Task<object> RequestSubscriberOptOutAsync(string subscriberMsisdn, string partnerMsisdn, string partnerId, string tokenId, string viewName)
		{
			return await ProductsService.RequestSubscriberOptOutAsync(subscriberMsisdn, partnerMsisdn, partnerId, tokenId, viewName);
		}

		public async Task<object> RequestUpdateDoubleOptInStatusAsync(string transactionId, string partnerID, string subscriberMSISDN, string subscriberResponse, string tokenId, string viewName)
		{
			return await ProductsService.RequestUpdateDoubleOptInStatusAsync(transactionId, partnerID, subscriberMSISDN, subscriberResponse, tokenId, viewName);
		}

		/// <summary>
		/// The password goes to the customer service as given, and only the PUK number field of the
		/// reply is returned.
		/// </summary>
		public async Task<string> GetPukAsync(string msisdn, string password, string viewName)
		{
			var response = await CustomerService.GetPukAsync(msisdn, password, viewName);

			CheckServiceResponse(response);

			return response.Puk.PukNumber;
		}

		/// <summary>
		/// Only the OobOption payload field is returned; SetOutOfBundleBehaviour returns the
		/// service message instead.
		/// </summary>
		public async Task<string> GetOutOfBundleBehaviour(string msisdn, string viewname)
		{
			var response = await ProductsService.GetOutOfBundleBehaviourAsync(msisdn, viewname);

			CheckServiceResponse(response);

			return response.Payload.OobOption;
		}

		public async Task<string> SetOutOfBundleBehaviour(string msisdn, string newOOBoption, string viewname)
		{
			var response = await ProductsService.SetOutOfBundleBehaviourAsync(msisdn, newOOBoption, viewname);

			CheckServiceResponse(response);

			return response.FriendlyCustomerMessage;
		}

		public async Task<SubscriptionDetailsResponse> GetSubscriptionDetailsAsync(string msisdn, string viewName)
		{
			var response = await ProductsService.GetSubscriptionDetailsAsync(msisdn, viewName);

			CheckServiceResponse(response);

			return response;
		}

		/// <summary>
		/// Lists movable lines from the user's associated services. Only items whose
		/// ProductTypeIndicator is exactly FL or I, compared case-sensitively, are kept, and each
		/// entry starts with IsMoving set to true.
		/// </summary>
		public async Task<ObservableCollection<MoveLineProductItemViewModel>> GetMoveLineProductsAsync(string viewName)
		{
			var list = await UserAccountManager.GetAssociatedServicesAsync(viewName);

			var model = new ObservableCollection<MoveLineProductItemViewModel>();

            foreach (var item in list.Where(x=>x.ProductTypeIndicator=="FL" || x.ProductTypeIndicator=="I"))
            {
                var itemModel = new MoveLineProductItemViewModel
                {
                    TypeName = item.ProductName,
                    PhoneNumber = item.ServiceNumber,
                    IsMoving=true
                };

                model.Add(itemModel);
            }

            return model;
		}

		/// <summary>
		/// The first coverage call may return address matches rather than a final answer. When
		/// AddressVerify has entries, the call is repeated with the first match's AMID, and the
		/// flags are then read from the first result item of the last reply.
		/// </summary>
		public async Task<CoverageDetail> CheckAddressCoverageAsync(string toAddress, LatLong latLong, string viewName)
		{
			var response = await ProductsService.CheckAddressCoverageAsync(toAddress, latLong, viewName);

			if (!response.AddressVerify.IsNullOrEmpty())
			{
				response = await ProductsService.CheckAddressCoverageAsync(toAddress, latLong, viewName, response.AddressVerify.First().AMID);
			}

			// Each flag is true only for the text yes in any letter case; any other value is
			// false, and a null value throws inside StringToBool.
			var coverageResponse = new CoverageDetail()
			{
				PrirodexMobile3GAvailable = StringToBool(response.Results.Items.First().Payload.TM3G),
				PrirodexLTEAvailable = StringToBool(response.Results.Items.First().Payload.TMLTE),
				PrirodexLTEAAvailable = StringToBool(response.Results.Items.First().Payload.TMLTEADV),
				FTTHAvailable = StringToBool(response.Results.Items.First().Payload.FTTHBoundary),
                DSLAvailable = StringToBool(response.Results.Items.First().Payload.DSLBoundary),
				VDSLAvailable = StringToBool(response.Results.Items.First().Payload.VDSLBoundary),
			};

			// The speed and its unit go into brackets after the label only when the matching flag
			// is set; otherwise the bare technology name is used.
			if (coverageResponse.DSLAvailable) 
			{
                coverageResponse.ProductSpeed = $"DSL ({response.Results.Items.First().Payload.ProductSpeed}{response.Results.Items.First().Payload.ProductSpeedUnit})";
			}
			else
			{
                coverageResponse.ProductSpeed = $"DSL";
			}

			if (coverageResponse.FTTHAvailable) 
			{
				coverageResponse.FibreProductSpeed = $"Fibre ({response.Results.Items.First().Payload.FibreProductSpeed}{response.Results.Items.First().Payload.FibreProductSpeedUnit})";
			}
			else
			{
                coverageResponse.FibreProductSpeed = $"Fibre";
			}

            // A positive DSL speed overrides the boundary flag. A DSL boundary of no with a speed
            // of 10 still ends with DSLAvailable true and the bracketed DSL label.
            if (response.Results.Items.First().Payload.ProductSpeed > 0) 
            {
                coverageResponse.DSLAvailable = true;
                coverageResponse.ProductSpeed = $"DSL ({response.Results.Items.First().Payload.ProductSpeed}{response.Results.Items.First().Payload.ProductSpeedUnit})";
            }

            return coverageResponse;
		}

		public async Task<string> GetProductEmailAddressAsync(string productId, string viewName)
		{
			var response = await ProductsService.GetProductAsync(productId, viewName);

			CheckServiceResponse(response);

			// Accepts the attribute name written with an underscore or with spaces, compared
			// lowercased; the first match wins.
			var accessUserName = response.Payload.FlexibleAttributes.FirstOrDefault(x => x.Name.ToLower() == "access_user_name" || x.Name.ToLower() == "access user name")?.Value;

			if (string.IsNullOrEmpty(accessUserName))
			{
				// When no user name is found, throws a plain Exception whose message names the
				// product id.
				throw new Exception($"productId return no access user name email for product ID {productId}");
			}

			return accessUserName;
		}

		public async Task<GetDoubleOptInHistoryResponse> GetDoubleOptInHistoryAsync(string subscriberMsisdn, string viewName)
		{
			return await ProductsService.GetDoubleOptInHistoryAsync(subscriberMsisdn, viewName);
		}

		/// <summary>
		/// Only the payload is returned, without the base-class check.
		/// </summary>
		public async Task<ZentaNo.Responses.GetProductResponse.Product> GetProductAsync(string productId, string viewName)
		{
			var result = await ProductsService.GetProductAsync(productId, viewName);

            return result.Payload;
		}

        public async Task<GetISPRechargeEligibilityResponse.GetISPRechargeEligibilityPayload> GetISPRechargeEligibilityAsync(string ispAccessUserName, DateTime startDate, string viewName)
		{
            var result = await ProductsService.GetISPRechargeEligibilityAsync(ispAccessUserName, startDate, viewName);

			return result.Payload;
		}

		/// <summary>
		/// Each enabled option is converted with ToFeasibilityMatrix, and the list is stored under
		/// the FeasibilityMatrix key in the in-memory cache, replacing any earlier entry. An empty
		/// list is cached when there are no enabled options, and the reply is returned unchanged.
		/// </summary>
		public async Task<FeasibilityMatrixResponse> GetFeasibilityMatrixAsync(string msisdn, ProductType productType, PlanType planType, string viewName)
		{
			var response = await ProductsService.GetFeasibilityMatrixAsync(msisdn, productType, planType, viewName);

			CheckServiceResponse(response);

			var feasibilityItems = new List<FeasibilityMatrixItem>();

			if (response?.Payload?.EnabledOptions != null)
			{
				foreach (var option in response.Payload.EnabledOptions)
				{
					feasibilityItems.Add(option.ToFeasibilityMatrix());
				}
			}

			await Akavache.BlobCache.InMemory.InsertObject(Constants.CacheConstants.FeasibilityMatrix, feasibilityItems);

			return response;
		}

		/// <summary>
		/// Returns the used share, floored, so total 200 and used 50 give 25. If either string
		/// fails to parse under the current culture, the result is 0.
		/// </summary>
		private int GetRemaingPercentage(string totalStr, string usedStr)
		{
			double totalData;
			if (!double.TryParse(totalStr, out totalData))
				return 0;

			double usedData;
			if (!double.TryParse(usedStr, out usedData))
				return 0;

			return (int)Math.Floor(usedData / totalData * 100);
		}

		/// <summary>
		/// Compares the lowercased text with yes, so YES and Yes also give true.
		/// </summary>
		private bool StringToBool(string str)
		{
			return str.ToLower() == "yes" ? true : false;
		}

		/// <summary>
		/// Sums quota and utilized quota across all entries, then formats total, used and remaining
		/// as minutes with two decimals. Units are labelled MINS at the top and Minutes per bundle.
		/// An empty list gives zero totals and no bundles.
		/// </summary>
		private BaseResourceModel Map(List<FixedVoiceFreeResourcesModel> freeMinutesDetails)
		{
			var totalAmount = freeMinutesDetails.Sum(a => a.Quota);
			var usedAmount = freeMinutesDetails.Sum(a => a.UtilizedQuota);
			var uom = "MINUTES";
            var formattedTotal = DataSizeFormatter.GetFormattedMinutesAndSeconds(totalAmount, uom, 2);
            var formattedUsed = DataSizeFormatter.GetFormattedMinutesAndSeconds(usedAmount, uom, 2);
            var formattedRemaining = DataSizeFormatter.GetFormattedMinutesAndSeconds(totalAmount - usedAmount, uom, 2);

			var model = new BaseResourceModel
			{
				TotalAmount = formattedTotal,
                UsedAmount = formattedUsed,
                LeftAmount = formattedRemaining,
                UnitOfMeasureForTotalAmount = "MINS",
				UnitOfMeasureForUsedAmount = "MINS",
				UnitOfMeasureForLeftAmount = "MINS",
				Bundles = new ObservableCollection<BundleModel>(
					freeMinutesDetails.Select(a => new BundleModel
					{
						BundleName = a.OfferName,
						TotalAmount = a.Quota,
						UsedAmount = a.UtilizedQuota,
						LeftAmount = a.RemainingQuota,
						FriendlyExpiryDateString = "",
						UnitOfMeasureForTotalAmount = "Minutes",
						UnitOfMeasureForLeftAmount = "Minutes",
						UnitOfMeasureForUsedAmount = "Minutes",
						PercentAvailable = (int)(100 - ((a.UtilizedQuota * 100) / a.Quota))
					}))
			};
			return model;
		}

		/// <summary>
		/// Only quotas whose ServiceStatus is active, in any letter case, are counted. Total adds
		/// in-bundle data and remaining top-up, and used is in-bundle usage, so 1000 in bundle plus
		/// 200 top-up with 300 used leaves 900.
		/// </summary>
		private BaseResourceModel Map(List<PrirodexInternetServiceUsageResponse.Access> accessData)
		{
			var totalAmount = accessData.SelectMany(x => x.Quota).Where(q => !string.IsNullOrEmpty(q.ServiceStatus) && q.ServiceStatus.ToLower() == "active").Sum(q => q.InbundleData + q.RemainingTopUp);
			var usedAmount = accessData.SelectMany(x => x.Quota).Where(q => !string.IsNullOrEmpty(q.ServiceStatus) && q.ServiceStatus.ToLower() == "active").Sum(q => q.InbundleDataUsed);

			var leftAmount = totalAmount - usedAmount;

            // Amounts are formatted to two decimals with TB as the unit cap passed to the
            // formatter. Unit labels come from the largest unit the formatter picks for each raw
            // value.
            var model = new BaseResourceModel
            {
                TotalAmount = DataSizeFormatter.GetFormattedDataSize((double)totalAmount, 2,
                    ZentaNo.Helpers.DataSizeFormatter.DataSizes.TB),
                UsedAmount = DataSizeFormatter.GetFormattedDataSize((double)usedAmount, 2,
                    ZentaNo.Helpers.DataSizeFormatter.DataSizes.TB),
                LeftAmount = DataSizeFormatter.GetFormattedDataSize((double)(totalAmount - usedAmount), 2,
                    ZentaNo.Helpers.DataSizeFormatter.DataSizes.TB),
                UnitOfMeasureForUsedAmount =
                    DataSizeFormatter.GetLargestUnitOfMeasurement(usedAmount, 0).ToString(),
                UnitOfMeasureForLeftAmount =
                    DataSizeFormatter.GetLargestUnitOfMeasurement(totalAmount - usedAmount, 0).ToString()
            };

			// IsUnlimited checks every quota, active or not, for the UNCAPPED category; a null
			// category throws here.
			model.IsUnlimited = accessData.Any(a => a.Quota.Any(x => x.ServiceCatergory.ToUpper() == "UNCAPPED"));

			model.Bundles = new ObservableCollection<BundleModel>(
					accessData.SelectMany(x => x.Quota).Where(q => !string.IsNullOrEmpty(q.ServiceStatus) && q.ServiceStatus.ToLower() == "active")
					.Select(quota =>
					{
						// Expiry is chosen by GetExpiryDate, and the friendly text counts whole
						// days from today: a date ten days ahead gives Expires in 10 days. A quota
						// with no date gives Not applicable.
						var bundle = new BundleModel
						{
							BundleName = quota.ServiceDescription,
							ExpiryDate = GetExpiryDate(quota.QuotaExpiryDate, quota.TopUpExpiry, quota.RemainingTopUp),
							TotalAmount = DataSizeFormatter.GetFormattedDataSize((double)(quota.InbundleData + quota.RemainingTopUp), 2,
                                ZentaNo.Helpers.DataSizeFormatter.DataSizes.TB),
							UsedAmount = DataSizeFormatter.GetFormattedDataSize((double)quota.InbundleDataUsed, 2,
                                ZentaNo.Helpers.DataSizeFormatter.DataSizes.TB),
							LeftAmount = DataSizeFormatter.GetFormattedDataSize((double)(quota.InbundleData + quota.RemainingTopUp - quota.InbundleDataUsed), 2,
                                ZentaNo.Helpers.DataSizeFormatter.DataSizes.TB),
                            FriendlyExpiryDateString =  GetExpiryDate(quota.QuotaExpiryDate, quota.TopUpExpiry, quota.RemainingTopUp) != null ? string.Format("Expires in " + GetExpiryDate(quota.QuotaExpiryDate, quota.TopUpExpiry, quota.RemainingTopUp)?.Subtract(DateTime.Today).Days + " days") : "Not applicable"
						};

						// The total unit label is taken from in-bundle data alone, while the left
						// label uses in-bundle plus top-up minus used.
						bundle.UnitOfMeasureForTotalAmount =
                            DataSizeFormatter.GetLargestUnitOfMeasurement(quota.InbundleData, 0).ToString();
                        bundle.UnitOfMeasureForLeftAmount =
                            DataSizeFormatter.GetLargestUnitOfMeasurement(
                                quota.InbundleData + quota.RemainingTopUp - quota.InbundleDataUsed, 0).ToString();
                        bundle.UnitOfMeasureForUsedAmount =
                            DataSizeFormatter.GetLargestUnitOfMeasurement(quota.InbundleDataUsed, 0).ToString();

						bundle.IsUnlimited = quota.ServiceCatergory.ToUpper() == "UNCAPPED";
						// Uncapped bundles always report 100. Others report 100 minus the used
						// share of in-bundle data, truncated to int, so 1000 in bundle with 250
						// used gives 75.
						bundle.PercentAvailable = quota.ServiceCatergory.ToUpper() == "UNCAPPED" ? 100 : (int)(100 - ((quota.InbundleDataUsed * 100) / quota.InbundleData));

						return bundle;
					}));

			// Raw numeric amounts are kept alongside the formatted strings for callers that
			// compute with them.
			model.UnFormattedTotalAmount = totalAmount;
            model.UnFormattedLeftAmount = leftAmount;
            model.UnFormattedUsedAmount = usedAmount;

            return model;
		}

		/// <summary>
		/// Parses text in dd-MMM-yy form under the invariant culture after lowercasing it.
		/// Unparsable text returns the current time, and a null date throws on ToLower.
		/// </summary>
		private DateTime ConvertExpiryDate(string date)
		{
			DateTime res;

			if (DateTime.TryParseExact(date.ToLower(), "dd-MMM-yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out res))
				return res;

			return DateTime.Now;
		}

		/// <summary>
		/// The top-up expiry wins only while some top-up remains and the date is set. Otherwise the
		/// quota's own expiry is used, or null when there is none. With remaining 50 and both dates
		/// set, the top-up date is returned; with remaining 0, the quota date is returned.
		/// </summary>
		private DateTime? GetExpiryDate(DateTime? quotaExpiry, DateTime? topUpExpiry, double remaining)
		{
			if ((remaining > 0) && topUpExpiry != null)
				return topUpExpiry;

			if (quotaExpiry != null)
				return quotaExpiry;

			return null;
		}

        /// <summary>
        /// This and the remaining methods forward straight to the service and return its reply
        /// without the base-class check.
        /// </summary>
        public async Task<PurchaseAdvanceResponse> getAdvanceAsync(string msisdn, int indicator, string amount, string bundleName, string simulation, string viewName)
        {
         return await ProductsService.getAdvanceAsync(msisdn, indicator, amount, bundleName, simulation, viewName);
        }

        public async Task<RegisterEmergencyTopupResponse> RegisterForEmergencyTopupAsync(string msisdn, string viewName)
		{
            return await ProductsService.RegisterForEmergencyTopupAsync(msisdn, viewName);
		}
        public async Task<GetAdvanceHistoryResponse> GetAdvanceHistoryAsync(string msisdn, string startDate, string endDate, string viewName)
        {
            return await ProductsService.getAdvanceHistoryAsync(msisdn, startDate, endDate, viewName);
        }

        public async Task<SubscriberProductsResponse> getSubscriberProductsAsync(string msisdn, string viewName)
        {
            return await ProductsService.getSubscriberProductsAsync(msisdn, viewName);
        }
		public async Task<GetEmergencyTopUpEligibilityResponse> getEmergencyTopUpEligibilityAsync(string msisdn, int rechargeType, string viewName)
		{
            return await ProductsService.getEmergencyTopUpEligibilityAsync(msisdn, rechargeType, viewName);
		}
	}
}
