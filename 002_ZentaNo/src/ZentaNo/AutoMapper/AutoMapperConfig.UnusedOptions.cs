/*
 * Collects reusable AutoMapper member options as public static delegates on the shared partial
 * class, grouped by the response record each one reads. Every delegate has the form opt =>
 * opt.MapFrom(src => ...) and does nothing by itself. It takes effect only when passed as the
 * option argument of a ForMember call on a map whose source type matches its generic argument, and
 * its source expression then runs once for each object mapped. Most options copy one member
 * straight across; a few reshape text, compare flags, or read the first contract, a named field or
 * a nested payload node.
 */
using System;
using System.Linq;
using AutoMapper;
using MvvmCross.Platform.Converters;
using ZentaNo.Responses;

namespace ZentaNo.AutoMapper
{
    public static partial class AutoMapperConfig
    {

        #region Utilities
        #region CustomerOrder
        /// <summary>
        /// LatestMessage and ProductName both read TranslatedOfferName, so a destination configured
        /// with either option gets the same text.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerOrdersDetailResponse.CustomerOrder>>
           LatestMessage = opt => opt.MapFrom(src => src.TranslatedOfferName);

        public static Action<IMemberConfigurationExpression<GetCustomerOrdersDetailResponse.CustomerOrder>>
           ProductName = opt => opt.MapFrom(src => src.TranslatedOfferName);

        /// <summary>
        /// StatusCode and IsSolved both start from FriendlyOrderStatus; StatusCode passes it
        /// through unchanged.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerOrdersDetailResponse.CustomerOrder>>
           StatusCode = opt => opt.MapFrom(src => src.FriendlyOrderStatus);

        public static Action<IMemberConfigurationExpression<GetCustomerOrdersDetailResponse.CustomerOrder>>
           ActionMessage = opt => opt.MapFrom(src => src.FriendlyOrderMessage);

        /// <summary>
        /// The status is upper-cased before the comparison, so "Solved", "solved" and "SOLVED" all
        /// give 1 and any other status such as "Open" gives 0. The result is an int, not a bool.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerOrdersDetailResponse.CustomerOrder>>
           IsSolved = opt => opt.MapFrom(src => src.FriendlyOrderStatus.ToUpper() == "SOLVED" ? 1 : 0);

        /// <summary>
        /// OrderDate is copied as it is, with no conversion, unlike the interaction, opt-in and
        /// case dates below that go through ConvertTimeStampValue.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerOrdersDetailResponse.CustomerOrder>>
           CreatedDate = opt => opt.MapFrom(src => src.OrderDate);
        #endregion

        #region InteractionRecord
        /// <summary>
        /// LatestMessageInter needs its suffix because the order option LatestMessage already
        /// exists on this static class, and field names must be unique across both partial files.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerInteractionsDetailResponse.CustomerInteraction>>
           LatestMessageInter = opt => opt.MapFrom(src => src.ChannelName);

        /// <summary>
        /// Builds one line with type, action, then workgroup in brackets: RequestTypeName
        /// "Complaint", RequestAction "Create" and AssignWorkgroup "Billing" give "Complaint Create
        /// (Billing)". string.Format writes a null argument as nothing, so a missing action leaves
        /// "Complaint  (Billing)".
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerInteractionsDetailResponse.CustomerInteraction>>
           Subject = opt => opt.MapFrom(src =>
                string.Format("{0} {1} ({2})", src.RequestTypeName, src.RequestAction, src.AssignWorkgroup)
           );

        public static Action<IMemberConfigurationExpression<GetCustomerInteractionsDetailResponse.CustomerInteraction>>
           ContactName = opt => opt.MapFrom(src => src.LogSmallText);

        /// <summary>
        /// This option gives AssignWorkgroup on its own; the same value also appears inside the
        /// brackets of Subject.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerInteractionsDetailResponse.CustomerInteraction>>
           WorkgroupAssignee = opt => opt.MapFrom(src => src.AssignWorkgroup);

        /// <summary>
        /// LogCreateDt goes through ConvertTimeStampValue, the same helper used for the opt-in,
        /// free-resource and case timestamps, so all of these share one conversion.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerInteractionsDetailResponse.CustomerInteraction>>
           CreatedDateInt = opt => opt.MapFrom(src => src.LogCreateDt.ConvertTimeStampValue());
        #endregion

        #region OptInHistoryRecord
        /// <summary>
        /// When both FollowedByPreference and DeviceAlert are true, every "dan" in
        /// MediumDescription becomes "&amp;", so "Email dan SMS" gives "Email &amp; SMS". Otherwise
        /// the description passes through unchanged. Replace matches case exactly and acts on every
        /// occurrence.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           LastMessage = opt => opt.MapFrom(src => (src.FollowedByPreference && src.DeviceAlert) ? src.MediumDescription.Replace("dan", "&") : src.MediumDescription);

        /// <summary>
        /// Each of the four subscriber-type options copies one channel's type member (Msisdn,
        /// Email, Sms, Push) with no conversion.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           MobileSubscriberType = opt => opt.MapFrom(src => src.MsisdnType);

        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           EmailSubscriberType = opt => opt.MapFrom(src => src.EmailType);

        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           SmsSubscriberType = opt => opt.MapFrom(src => src.SmsType);

        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           PushSubscriberType = opt => opt.MapFrom(src => src.PushType);

        /// <summary>
        /// Joins the two alert values with a dash, mobile first: values 1 and 0 give "1-0".
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           NotificationPreferenceDashDelimited = opt => opt.MapFrom(src => $"{src.CommChannelAlertMobile}-{src.CommChannelAlertOthers}");

        /// <summary>
        /// The four alert options turn each alert value into text with ToString. DeviceAlert is a
        /// bool, since it takes part in &amp;&amp; above, so PushAlertSubItem yields "True" or
        /// "False".
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           EmailAlertSubItem = opt => opt.MapFrom(src => src.EmailAlert.ToString());

        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           SmsAlertSubItem = opt => opt.MapFrom(src => src.SmsAlert.ToString());

        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           PushAlertSubItem = opt => opt.MapFrom(src => src.DeviceAlert.ToString());

        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           VoiceAlertSubItem = opt => opt.MapFrom(src => src.VoiceAlert.ToString());

        /// <summary>
        /// LastAcceptDate goes through the same ConvertTimeStampValue helper as the other
        /// timestamps in this class.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetDoubleOptInHistoryResponse.OptInHistoryItem>>
           ModifiedDateDouble = opt => opt.MapFrom(src => src.LastAcceptDate.ConvertTimeStampValue());
        #endregion
        #region Common

        /// <summary>
        /// This option and the next five read only the first entry of ContractActives; later
        /// contracts are never consulted. The order of that list therefore decides which product
        /// group, type, offer and instance values appear.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> ProductGroupName =
   opt => opt.MapFrom(src => src.ContractActives.FirstOrDefault().ProduleGroupName);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> ProductTypeName =
           opt => opt.MapFrom(src => src.ContractActives.FirstOrDefault().ProductTypeName);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> ProductOfferId =
            opt => opt.MapFrom(src => src.ContractActives.FirstOrDefault().ProductOfferId);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> ProductTypeCode =
            opt => opt.MapFrom(src => src.ContractActives.FirstOrDefault().ProductTypeCode);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> ProductGroupCode =
           opt => opt.MapFrom(src => src.ContractActives.FirstOrDefault().ProduleGroupCode);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> OfferingInstanceId =
    opt => opt.MapFrom(src => src.ContractActives.FirstOrDefault().OfferingInstanceId);

        /// <summary>
        /// Status takes the raw WorkStatus, while ProductStatus further down takes
        /// WorkStatusDisplay from the same record.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> Status =
           opt => opt.MapFrom(src => src.WorkStatus);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> ProductReferenceId =
    opt => opt.MapFrom(src => src.ProductReferenceId);
        #endregion

        /// <summary>
        /// The Dr prefix keeps these degradation options apart from same-named options for other
        /// records, for example ProductName for orders. Image, product name and the two dates are
        /// copied straight across.
        /// </summary>
        public static Action<IMemberConfigurationExpression<DegradationDetailRecord>>
            DrImage = opt => opt.MapFrom(src => src.UrlImage);

        public static Action<IMemberConfigurationExpression<DegradationDetailRecord>>
           DrProductName = opt => opt.MapFrom(src => src.ProductName);

        public static Action<IMemberConfigurationExpression<DegradationDetailRecord>>
           DrStartDate = opt => opt.MapFrom(src => src.StartDate);

        public static Action<IMemberConfigurationExpression<DegradationDetailRecord>>
           DrEndDate = opt => opt.MapFrom(src => src.EndDate);
        #region subscriber details
        /// <summary>
        /// Each subscriber-detail option copies a single member of AssociatedServices with no
        /// conversion. Most share the source member's name; the exceptions are noted below.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PhoneNumber =
   opt => opt.MapFrom(src => src.AssociatedMSISDN);

        /// <summary>
        /// PackagesActiveAmount and PackagePriceActive both read PackageActiveAmount, so amount and
        /// price destinations receive the same value.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackagesActiveAmount =
          opt => opt.MapFrom(src => src.PackageActiveAmount);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> DateStartPackageActive =
          opt => opt.MapFrom(src => src.PackageActiveStartDt);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> DataSubscriptionStatus =
          opt => opt.MapFrom(src => src.DataSubscriptionStatus);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> IsDataSubscriptionBulk =
            opt => opt.MapFrom(src => src.IsDataSubscriptionBulk);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> IsOnPhasingOutPackage =
           opt => opt.MapFrom(src => src.IsOnPhasingOutPackage);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> IsStaticIp =
            opt => opt.MapFrom(src => src.IsStaticIp);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> IsStaticIpBulk =
          opt => opt.MapFrom(src => src.IsStaticIpBulk);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageActiveFamilyPlan =
            opt => opt.MapFrom(src => src.PackageActiveFamilyPlan);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageDataQuotaActiveCode =
            opt => opt.MapFrom(src => src.PackageDataQuotaActiveCode);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageDataQuotaActiveId =
          opt => opt.MapFrom(src => src.PackageDataQuotaActiveId);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageDataQuotaActiveName =
         opt => opt.MapFrom(src => src.PackageDataQuotaActiveName);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageDataRollover =
   opt => opt.MapFrom(src => src.PackageRolloverDataAmount);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageEliAmount =
            opt => opt.MapFrom(src => src.PackageEliAmount);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageEliPriority =
            opt => opt.MapFrom(src => src.PackageEliPriority);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageGroupActiveId =
          opt => opt.MapFrom(src => src.PackageGroupActiveId);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageGroupActiveName =
            opt => opt.MapFrom(src => src.PackageGroupActiveName);

        /// <summary>
        /// PackageIdActive, PackageNameActive, PackageQuotaActive and PackageValidityActive read
        /// members whose words run the other way round, such as PackageActiveId.
        /// PackageValidityActive takes PackageActiveTimeDescription, which is text, not a date.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageIdActive =
opt => opt.MapFrom(src => src.PackageActiveId);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageNameActive =
         opt => opt.MapFrom(src => src.PackageActiveName);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackagePriceActive =
            opt => opt.MapFrom(src => src.PackageActiveAmount);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageQuotaActive =
          opt => opt.MapFrom(src => src.PackageActiveQuota);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageTariffIdActive =
            opt => opt.MapFrom(src => src.PackageTariffIdActive);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageTariffNameActive =
            opt => opt.MapFrom(src => src.PackageTariffNameActive);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageValidityActive =
          opt => opt.MapFrom(src => src.PackageActiveTimeDescription);

        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> PackageAddonBalance =
          opt => opt.MapFrom(src => src.PackageAddOnBalance);

        #endregion subscriber details


        /// <summary>
        /// Free-resource options read a value by key through Field&lt;T&gt;, each naming a key and
        /// the type to read it as. RemainingQuota and InitialQuota are read as long and passed
        /// through ToDataSizeString, so the destination receives formatted text rather than a
        /// number.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrRemaining = opt => opt.MapFrom(src => src.Field<long>("RemainingQuota").ToDataSizeString());

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrTotal = opt => opt.MapFrom(src => src.Field<long>("InitialQuota").ToDataSizeString());

        /// <summary>
        /// UsagePercentage is read as int and passed through unformatted, unlike the two quota
        /// options above.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrQuotaPercentageConsumed = opt => opt.MapFrom(src => src.Field<int>("UsagePercentage"));

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrBonusName = opt => opt.MapFrom(src => src.Field<string>("Name"));

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrBonusIconUrl = opt => opt.MapFrom(src => src.Field<string>("IconURL"));

        /// <summary>
        /// The creation and expiry dates come back as the stored strings, with no parsing.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrStartDate = opt => opt.MapFrom(src => src.Field<string>("CreationDate"));

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrEndDate = opt => opt.MapFrom(src => src.Field<string>("ExpiryDate"));

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrQuotaType = opt => opt.MapFrom(src => src.Field<string>("UnitDescription"));

        /// <summary>
        /// ModifiedTimestamp is read as int before ConvertTimeStampValue, while the other
        /// free-resource fields are read as long or string.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrContentLastUpdateDate = opt => opt.MapFrom(src => src.Field<int>("ModifiedTimestamp").ConvertTimeStampValue());

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrBonusNameOffering = opt => opt.MapFrom(src => src.Field<string>("BonusName"));

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.SubscriberFreeResource>>
            FrBonusMsisdn = opt => opt.MapFrom(src => src.Field<string>("MSISDN"));



        /// <summary>
        /// The three payload options all reach into RetrieveFreeResources. Its Data.ExtensionData
        /// becomes the result, and ErrorCode and ErrorDescription become the response code and
        /// message, so result and error details come from one node.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.GetFreeResourcesResponsePayload>>
            FrResultGetFreeResources = opt => opt.MapFrom(src => src.RetrieveFreeResources.Data.ExtensionData);

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.GetFreeResourcesResponsePayload>>
          FrResponseCodeGetFreeResources = opt => opt.MapFrom(src => src.RetrieveFreeResources.ErrorCode);

        public static Action<IMemberConfigurationExpression<GetFreeResourcesResponse.GetFreeResourcesResponsePayload>>
          FrErrorMessageGetFreeResources = opt => opt.MapFrom(src => src.RetrieveFreeResources.ErrorDescription);


        /// <summary>
        /// ProductStatus and IconUrl copy display text and the icon address from the same
        /// AssociatedServices record that the product options above read.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> ProductStatus = opt => opt.MapFrom(src => src.WorkStatusDisplay);
        public static Action<IMemberConfigurationExpression<GetCustomerAssociatedServicesResponse.AssociatedServices>> IconUrl = opt => opt.MapFrom(src => src.IconURL);

        /// <summary>
        /// The order status is read two levels down the link-account payload, through
        /// OrderServiceResults.Data.
        /// </summary>
        public static Action<IMemberConfigurationExpression<LinkAccountResponse.LinkAccountPayload>> LinkCartStatusCode = opt => opt.MapFrom(src => src.OrderServiceResults.Data.OrderStatus);


        #region BAG

        /// <summary>
        /// These options serve support cases. Those ending in BAG carry the suffix because options
        /// with the same base names already exist for AssociatedServices on this static class.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> Stid =
                   opt => opt.MapFrom(src => src.InteractionId);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> AssignedWorkGroup =
                   opt => opt.MapFrom(src => src.AssignWorkgroup);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> AssignedWorkBin =
                   opt => opt.MapFrom(src => src.WorkBin);

        /// <summary>
        /// CreatedTimestamp is built from ModStamp through ConvertTimeStampValue.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> CreatedTimestamp =
                   opt => opt.MapFrom(src => src.ModStamp.ConvertTimeStampValue());

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> CategoryCode =
                   opt => opt.MapFrom(src => src.PrimaryCatCode);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> Description =
                   opt => opt.MapFrom(src => src.LogSummaryText);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> PrimaryResourceDate =
                   opt => opt.MapFrom(src => src.PrimaryResourceDate);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> ProductTypeCodeBAG =
                   opt => opt.MapFrom(src => src.ProductTypeCode);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> ProductOfferIdBAG =
                opt => opt.MapFrom(src => src.ProductOfferId);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> ProductGroupCodeBAG =
                opt => opt.MapFrom(src => src.ProductGroupName);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> OfferingInstanceIdBAG =
                opt => opt.MapFrom(src => src.OfferingInstanceId);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> PurchaseDate =
                opt => opt.MapFrom(src => src.PurchaseDate);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> WorkOrderNo =
                opt => opt.MapFrom(src => src.WorkInstallOrder);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> PackageValidity =
                opt => opt.MapFrom(src => src.PrimaryProdLifeCycle);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> TargetCompletionDate =
                opt => opt.MapFrom(src => src.TargetCompletionDate);

        /// <summary>
        /// LogicalCategory is checked for null before Equals, so a case with no category yields
        /// false instead of throwing. The comparison uses invariant culture and ignores case, so a
        /// category that differs from the Degradation constant only in letter case still matches.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> HasDrCaseType =
                opt => opt.MapFrom(src => 
                    src.LogicalCategory != null && src.LogicalCategory.Equals(AssurancePCL.MappingCategoryClean.Degradation, StringComparison.InvariantCultureIgnoreCase)
                );

        /// <summary>
        /// A case counts as open when CaseAge is zero or less: age 0 gives true, and age 3 gives
        /// false.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> OpenCase =
                opt => opt.MapFrom(src => src.CaseAge <= 0);

        /// <summary>
        /// Each catalog name goes through TranslateLangValue first, and the two translated values
        /// are then joined with " - ".
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case>> BagProduct =
                opt => opt.MapFrom(src => $"{src.CatalogName.TranslateLangValue()} - {src.CatalogSubName.TranslateLangValue()}");



        /// <summary>
        /// Same shape as the free-resource payload options: result, error code and error
        /// description all come from RetrieveCustomerCasesDetail.
        /// </summary>
        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.GetCustomerCasesDetailResponsePayload>>
          BagResultGetCustomerCasesDetail = opt => opt.MapFrom(src => src.RetrieveCustomerCasesDetail.Data.ExtensionData);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.GetCustomerCasesDetailResponsePayload>>
          BagResponseCodeGetCustomerCasesDetail = opt => opt.MapFrom(src => src.RetrieveCustomerCasesDetail.ErrorCode);

        public static Action<IMemberConfigurationExpression<GetCustomerCasesDetailResponse.GetCustomerCasesDetailResponsePayload>>
          BagErrorMessageGetCustomerCasesDetail = opt => opt.MapFrom(src => src.RetrieveCustomerCasesDetail.ErrorDescription);

        #endregion
        #endregion
    }
}
