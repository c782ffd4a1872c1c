/*
 * Configures two AutoMapper mappings from service response items to the application's own models.
 * Each static helper takes a mapping expression the caller has already created for a fixed source
 * and target pair. It adds one rule per destination member and returns the same expression so the
 * caller can keep configuring it. Account data is copied field for field. Service data is partly
 * renamed, and two string indicators become enum values through custom resolvers. The rules only
 * apply if these helpers run while the AutoMapper configuration is built, before any mapping
 * happens.
 */
using AutoMapper;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.ViewModels;

namespace ZentaNo.AutoMapper
{
    /*
     * 
     * Automapper configuration for mapping various DTO responses to
     * internal Controller objects.
     * 
     */
    public static partial class AutoMapperConfig
    {
        /*
         * 
         * Maps GetCustomerAssociatedAccountResponse to CustomerAssociatedAccountsModel
         * 
         */
        public static IMappingExpression<GetCustomerAssociatedAccountResponse.AssociatedAccount, CustomerAssociatedAccountsModel>
            MapGetCustomerAssociatedAccountResponse(IMappingExpression<GetCustomerAssociatedAccountResponse.AssociatedAccount, CustomerAssociatedAccountsModel> map)
        {
            // Every listed destination member is tied to an explicit source property. The
            // CRM-prefixed members read from the Crm-prefixed source properties, which are spelled
            // with different casing. Destination members not listed here fall back to AutoMapper's
            // usual handling.
            map.ForMember(opt => opt.UserId, opt => opt.MapFrom(src => src.UserId))
                .ForMember(opt => opt.Username, opt => opt.MapFrom(src => src.Username))
                .ForMember(opt => opt.DocumentNumber, opt => opt.MapFrom(src => src.DocumentNumber))
                .ForMember(opt => opt.CustomerName, opt => opt.MapFrom(src => src.CustomerName))
                .ForMember(opt => opt.CustomerType, opt => opt.MapFrom(src => src.CustomerType))
                .ForMember(opt => opt.CustomerSubType, opt => opt.MapFrom(src => src.CustomerSubType))
                .ForMember(opt => opt.CRMFinancialAccountID, opt => opt.MapFrom(src => src.CrmFinancialAccountID))
                .ForMember(opt => opt.BanNumber, opt => opt.MapFrom(src => src.BanNumber))
                .ForMember(opt => opt.BanName, opt => opt.MapFrom(src => src.BanName))
                .ForMember(opt => opt.BanDescription, opt => opt.MapFrom(src => src.BanDescription))
                .ForMember(opt => opt.Source, opt => opt.MapFrom(src => src.Source))
                .ForMember(opt => opt.DomainIndicator, opt => opt.MapFrom(src => src.DomainIndicator))
                .ForMember(opt => opt.FriendlyName, opt => opt.MapFrom(src => src.FriendlyName))
                .ForMember(opt => opt.Hidden, opt => opt.MapFrom(src => src.Hidden))
                .ForMember(opt => opt.BanStatus, opt => opt.MapFrom(src => src.BanStatus))
                .ForMember(opt => opt.Role, opt => opt.MapFrom(src => src.Role))
                .ForMember(opt => opt.CustomerApprovalRequired, opt => opt.MapFrom(src => src.CustomerApprovalRequired))
                .ForMember(opt => opt.ServiceId, opt => opt.MapFrom(src => src.ServiceId))
                .ForMember(opt => opt.CRMContactId, opt => opt.MapFrom(src => src.CrmContactId))
                .ForMember(opt => opt.FnCrmDateUpdated, opt => opt.MapFrom(src => src.FnCrmDateUpdated));
            // The ForMember calls change the passed-in expression itself, so returning it lets the
            // caller chain more configuration onto the same map.
            return map;
        }

        /*
         * 
         * Maps GetCustomerAssociatedServicesResponse.AssociatedServices objects to
         * MyProductItemViewModel.
         * 
         */
        public static IMappingExpression<GetCustomerAssociatedServicesResponse.AssociatedServices, MyProductItemViewModel>
            MapGetCustomerAssociatedServicesResponse(IMappingExpression<GetCustomerAssociatedServicesResponse.AssociatedServices, MyProductItemViewModel> map)
        {
            // Several members are renamed. PlanName comes from ProductName, ContactId and
            // CustomerId from the Crm-prefixed ids, and PhoneNumber from ServiceNumber.
            // ProductType and PlanType hand their string source values to
            // ProductTypeToEnumResolver and PlanTypeToEnumResolver. How those resolvers handle
            // unrecognised or null strings is decided in the resolver classes.
            map.ForMember(opt => opt.FriendlyName, opt => opt.MapFrom(src => src.FriendlyName))
                .ForMember(opt => opt.PlanName, opt => opt.MapFrom(src => src.ProductName))
                .ForMember(opt => opt.ContactId, opt => opt.MapFrom(src => src.CrmContactId))
                .ForMember(opt => opt.CustomerId, opt => opt.MapFrom(src => src.CrmCustomerId))
                .ForMember(opt => opt.Source, opt => opt.MapFrom(src => src.Source))
                .ForMember(opt => opt.ProductId, opt => opt.MapFrom(src => src.ProductId))
                .ForMember(opt => opt.ProductType, opt => opt.MapFrom<ProductTypeToEnumResolver, string>(src => src.ProductTypeIndicator))
                .ForMember(opt => opt.PlanType, opt => opt.MapFrom<PlanTypeToEnumResolver, string>(src => src.PlanType))
                .ForMember(opt => opt.PhoneNumber, opt => opt.MapFrom(src => src.ServiceNumber));

            // The same expression is returned so the caller can chain further.
            return map;
        }
    }
}
