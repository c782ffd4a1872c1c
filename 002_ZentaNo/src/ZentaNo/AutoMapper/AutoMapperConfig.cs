/*
 * Builds the single static AutoMapper configuration the app maps with. ConfigureMappings resets
 * the static Mapper, then, inside one Initialize call, sets the naming rules, lets CreateMappings
 * add its maps, and registers maps from service response records to view models and models.
 * Several members go through resolver classes handed one source member, or through ParseDate for
 * date text. It must run before any Mapper.Map call, and running it again replaces the whole
 * configuration.
 */
using System;
using System.Globalization;
using AutoMapper;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.ViewModels;
using MvvmCross.Plugins.Messenger;
using Splat;
using System.Reactive.Linq;
using System.Reactive;

namespace ZentaNo.AutoMapper
{
	public static partial class AutoMapperConfig
	{
		/// <summary>
		/// Configures the static Mapper with every map the app uses.
		/// </summary>
		public static void ConfigureMappings()
		{
			// A second Initialize on the static Mapper throws unless the configuration is reset
			// first, so the reset lets ConfigureMappings be called more than once.
			Mapper.Reset();
			Mapper.Initialize(cfg =>
			{
				// On .NET 10, AutoMapper 8 fails on the details of string (Enumerable's constrained extension methods),
				// which it reads to flatten names and to make maps nobody asked for. No map here needs either:
				// split destination names at underscores only, and map only what is configured.
				cfg.DestinationMemberNamingConvention = new LowerUnderscoreNamingConvention();
				cfg.CreateMissingTypeMaps = false;

				// CreateMappings works on the same cfg, so its maps follow the naming convention
				// and missing-map setting chosen just above.
				CreateMappings(cfg);

				// Members not listed are matched by name. OrderStatus goes through
				// TrackingItemStatusStringToEnumResolver, which receives the OrderStatus string
				// rather than the whole order.
				cfg.CreateMap<GetCustomerOrdersDetailResponse.CustomerOrder, OrderDetailViewModel>()
					.ForMember(dest => dest.OrderReference, opt => opt.MapFrom(src => src.OrderNumber))
					.ForMember(dest => dest.OrderStatus, opt => opt.MapFrom<TrackingItemStatusStringToEnumResolver, string>(src => src.OrderStatus))
					.ForMember(dest => dest.Description, opt => opt.MapFrom(src => src.TranslatedOfferName));

				// The MessageID resolver is handed the whole interaction (src => src), so it can
				// draw on any of its members. Status is ignored, so mapping leaves the view
				// model's own value in place.
				cfg.CreateMap<GetCustomerInteractionsDetailResponse.CustomerInteraction, InboxMessageViewModel>()
					.ForMember(dest => dest.MessageID, opt => opt.MapFrom<GenerateMessageIdResolver, GetCustomerInteractionsDetailResponse.CustomerInteraction>(src => src))
					.ForMember(dest => dest.Status, opt => opt.Ignore())
					.ForMember(dest => dest.MessageTitle, opt => opt.MapFrom(src => src.InteractionTitle))
					.ForMember(dest => dest.DateReceived, opt => opt.MapFrom(src => src.StartDateTime))
					.ForMember(dest => dest.MessageText, opt => opt.MapFrom(src => src.Notes));

				// BillingInterval and ContentFrequency both come from the one ContentFrequency
				// string, each through its own resolver. The two opt-in times go through
				// ParseDate, so empty text becomes null.
				cfg.CreateMap<GetDoubleOptInHistoryResponse.OptInHistoryItem, ContentServicesViewModel>()
					.ForMember(dest => dest.ItemID, opt => opt.MapFrom(src => src.ContentID))
					.ForMember(dest => dest.Amount, opt => opt.MapFrom(src => src.AmountInCents))
					.ForMember(dest => dest.ServiceName, opt => opt.MapFrom(src => src.PartnerName))
					.ForMember(dest => dest.ServiceSubheading, opt => opt.MapFrom(src => src.ContentDescription))
					.ForMember(dest => dest.BillingInterval, opt => opt.MapFrom<BillingIntervalToEnumResolver2, string>(src => src.ContentFrequency))
					.ForMember(dest => dest.ContentFrequency, opt => opt.MapFrom<ContentFrequencyToEnumResolver2, string>(src => src.ContentFrequency))
					.ForMember(dest => dest.BearerType, opt => opt.MapFrom<BearerTypeToEnumResolver, string>(src => src.BearerType))
					.ForMember(dest => dest.OptInRequestDateTime, opt => opt.MapFrom(src => ParseDate(src.OptInRequestDate)))
					.ForMember(dest => dest.OptInResponseDateTime, opt => opt.MapFrom(src => ParseDate(src.OptInResponseDate)));

				cfg.CreateMap<GetFreeResourcesResponse.GetFreeResourcesResponsePayload, GetFreeResourceModel>();
				// IsUnlimited, IsLITVideo, UsageString and TotalRemainingAmount all derive from
				// TotalAmount through different resolvers. ExpiryDate is parsed from the
				// EndBillCycle text.
				cfg.CreateMap<GetFreeResourcesResponse.SubscriberFreeResource, SubscriberFreeResourceModel>()
					.ForMember(dest => dest.ExpiryDate, opt => opt.MapFrom<StringToDateTimeResolver, string>(src => src.EndBillCycle))
					.ForMember(dest => dest.TotalRemainingAmount, opt => opt.MapFrom<ResourceTotalResolver, string>(src => src.TotalAmount))
					.ForMember(dest => dest.UsedAmount, opt => opt.MapFrom<UsedAmountResolver, string>(src => src.UsedAmount))
					.ForMember(dest => dest.IsUnlimited, opt => opt.MapFrom<UnlimitedTypeResolver, string>(src => src.TotalAmount))
					.ForMember(dest => dest.IsLITVideo, opt => opt.MapFrom<LitVideoTypeResolver, string>(src => src.TotalAmount))
					.ForMember(dest => dest.UsageString, opt => opt.MapFrom<UsageStringResolver, string>(src => src.TotalAmount));

				MapGetCustomerAssociatedServicesResponse(cfg.CreateMap<GetCustomerAssociatedServicesResponse.AssociatedServices, MyProductItemViewModel>());
				MapGetCustomerAssociatedAccountResponse(cfg.CreateMap<GetCustomerAssociatedAccountResponse.AssociatedAccount, CustomerAssociatedAccountsModel>());
				// Because CreateMissingTypeMaps is off, this same-type map is what lets one
				// AssociatedServices be mapped onto another.
				cfg.CreateMap<GetCustomerAssociatedServicesResponse.AssociatedServices, GetCustomerAssociatedServicesResponse.AssociatedServices>();

				cfg.CreateMap<GetCustomerAssociatedServicesResponse.AssociatedServices, LinkAccountItemViewModel>()
					.ForMember(dest => dest.ProductNumber, opt => opt.MapFrom(src => src.ServiceNumber))
					.ForMember(dest => dest.ContactId, opt => opt.MapFrom(src => src.CrmContactId))
					.ForMember(dest => dest.AccountType, opt => opt.MapFrom<AccountTypeToEnumResolver, string>(src => src.ProductTypeIndicator));

				cfg.CreateMap<LinkAccountResponse.LinkAccountPayload, LinkAccountModel>();

				// Date falls back to new DateTime(), which is DateTime.MinValue, when
				// faultRegistrationDate is null or empty and ParseDate returns null.
				cfg.CreateMap<DegradationDetailRecord, LogAnIssueExistingIssuesItemViewModel>()
					.ForMember(dest => dest.Symptom, opt => opt.MapFrom(src => src.faultDescription))
					.ForMember(dest => dest.Reference, opt => opt.MapFrom(src => src.referenceNumber))
					.ForMember(dest => dest.Date, opt => opt.MapFrom(src => ParseDate(src.faultRegistrationDate) ?? new DateTime()));
			});
		}

		/// <summary>
		/// Null or empty text gives null. Any other text is parsed with the invariant culture, so
		/// the device locale has no effect. Text that does not parse, including whitespace alone,
		/// throws FormatException out of the Map call.
		/// </summary>
		static DateTime? ParseDate(string date)
		{
			return string.IsNullOrEmpty(date) ? (DateTime?)null : DateTime.Parse(date, CultureInfo.InvariantCulture);
		}
	}
}
