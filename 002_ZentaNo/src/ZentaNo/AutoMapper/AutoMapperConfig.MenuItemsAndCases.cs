/*
 * Builds the AutoMapper configuration for menu items and customer case details. The parameterless
 * CreateMappings logs what is embedded in the assembly that holds PrirodexUser and reads the menu
 * item JSON resource. It then builds a MapperConfiguration from the configuring overload and
 * traces every source-to-destination pair that results. The configuring overload registers a
 * converter for menu items, a payload-to-model map, and a case map whose remaining members are set
 * by delegates on a MemberOptions instance. Mapping a menu item through this configuration needs a
 * device scale in the resolution context items.
 */
using System;
using System.Linq;
using System.Reflection;
using ZentaNo.Models;
using ZentaNo.Responses;
using ZentaNo.ViewModels;
using AutoMapper;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using ZentaNo.Utils;
using AlviRel.Agent;

namespace ZentaNo.AutoMapper
{
    public static partial class AutoMapperConfig
    {
        #region Configuration
        /// <summary>
        /// Runs the logging, resource reads and configuration build in that order. The
        /// MapperConfiguration it builds stays local and is used only for the diagnostic trace at
        /// the end.
        /// </summary>
        public static void CreateMappings()
        {
            // Resources are looked up in the assembly that defines PrirodexUser, so the resource
            // names below must be embedded in that assembly.
            var assembly = typeof(PrirodexUser).GetTypeInfo().Assembly;

            AlviRelAgent.Logging.Log($"PrirodexUser assembly: {assembly.FullName}");

            // Every embedded file name is logged in lower case. The lower-casing affects only the
            // log, since the lookups below use exact names.
            foreach (var file in EmbeddedFilesUtility.GetEmbeddedFilesBlocking(assembly))
            {
                var info = file.ToLower();                

                AlviRelAgent.Logging.Log($"File path: {info}");
            }


            // GetManifestResourceStream matches names case-sensitively and returns null when
            // nothing matches. In that case the StreamReader constructor below throws
            // ArgumentNullException.
            System.IO.Stream stream = assembly.GetManifestResourceStream("ZentaNo.DataMappings.CreateMenuItems.json");
            string file_contents = "";
            // Disposing the reader also closes the resource stream.
            using (var reader = new System.IO.StreamReader(stream))
            {
                file_contents = reader.ReadToEnd();
            }

            var embeddedFile = EmbeddedFilesUtility.GetEmbeddedFileBlocking(assembly, EmbeddedFilesUtility.MENU_ITEMS_FILENAME);


            // The method group resolves to the overload below that takes
            // IMapperConfigurationExpression, so every map it registers goes into this
            // configuration.
            var objConfig = new MapperConfiguration(CreateMappings);

            // Logs at diagnostic level a JSON array with one entry per type map, for example
            // ZentaNo.Responses.MenuItem -> ZentaNo.ViewModels.MenuItemViewModel. The message is
            // passed as a delegate rather than a ready string.
            Mvx.Resolve<IMvxTrace>().Trace(MvxTraceLevel.Diagnostic, "TEst", () => Mvx.Resolve<IMvxJsonConverter>().SerializeObject(objConfig.GetAllTypeMaps().Select(map => $"{map.SourceType} -> {map.DestinationType}")));
        }

        /// <summary>
        /// Creates the maps of the menu items and of the customer cases.
        /// </summary>
        public static void CreateMappings(IMapperConfigurationExpression cfg)
        {
            // Supplies the member configuration delegates used for most of the case fields in the
            // last map.
            var options = new MemberOptions();

            // Menu items are built entirely by MenuItemToVMConverter, which reads device_scale
            // from the context items, so callers must set that item when mapping.
            cfg.CreateMap<MenuItem, MenuItemViewModel>()
                .ConvertUsing<MenuItemToVMConverter>();

            // Maps the payload type onto itself, so one payload can be mapped into another
            // instance of the same type.
            cfg.CreateMap<GetCustomerCasesDetailResponse.GetCustomerCasesDetailResponsePayload, GetCustomerCasesDetailResponse.GetCustomerCasesDetailResponsePayload>();

            // TotalNumberOfRecords is parsed with int.Parse, so "25" becomes 25, while a null or
            // non-numeric string makes the mapping throw. The Cases elements go through the Case
            // map below.
            cfg.CreateMap<GetCustomerCasesDetailResponse.GetCustomerCasesDetailResponsePayload, CustomerCasesDetailModel>()
            .ForMember(dest => dest.Cases, opts => opts.MapFrom(src => src.Cases))
            .ForMember(dest => dest.ActionItems, opts => opts.MapFrom(src => src.ActionItems))
            .ForMember(dest => dest.TotalNumberOfRecords, opts => opts.MapFrom(src => int.Parse(src.TotalNumberOfRecords)));

            // CaseType is ignored and keeps whatever value the destination already holds. LogNotes
            // are joined with Environment.NewLine, so the entries a and b end up on separate
            // lines, and a null list stays null. The other members come either from source members
            // of the same name or from MemberOptions delegates.
            cfg.CreateMap<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case>()
            .ForMember(dest => dest.ConditionsCommunicated, opts => opts.MapFrom(src => src.ConditionsCommunicated))
            .ForMember(dest => dest.AppointmentRequired, opts => opts.MapFrom(src => src.AppointmentRequired))
            .ForMember(dest => dest.BulkFaultIndicator, opts => opts.MapFrom(src => src.BulkFaultIndicator))
            .ForMember(dest => dest.ContactNumber, opts => opts.MapFrom(src => src.ContactNumber))
            .ForMember(dest => dest.Priority, opts => opts.MapFrom(src => src.Priority))
            .ForMember(dest => dest.PriorityDescription, opts => opts.MapFrom(src => src.PriorityDescription))
            .ForMember(dest => dest.Urgency, opts => opts.MapFrom(src => src.Urgency))
            .ForMember(dest => dest.UrgencyDescription, opts => opts.MapFrom(src => src.UrgencyDescription))
            .ForMember(dest => dest.Severity, opts => opts.MapFrom(src => src.Severity))
            .ForMember(dest => dest.ContactMediaType, opts => opts.MapFrom(src => src.ContactMediaType))
            .ForMember(dest => dest.ContactMediaValue, opts => opts.MapFrom(src => src.ContactMediaValue))
            .ForMember(dest => dest.AlternativeContactMediaType, opts => opts.MapFrom(src => src.AlternativeContactMediaType))
            .ForMember(dest => dest.AlternativeContactMediaValue, opts => opts.MapFrom(src => src.AlternativeContactMediaValue))
            .ForMember(dest => dest.CrmContactId, opts => opts.MapFrom(src => src.CrmContactId))
            .ForMember(dest => dest.SourceSystem, opts => opts.MapFrom(src => src.SourceSystem))
            .ForMember(dest => dest.CallOutChargeCounter, opts => opts.MapFrom(src => src.CallOutChargeCounter))
            .ForMember(dest => dest.CustomerExpectedTimeOfRepair, opts => opts.MapFrom(src => src.CustomerExpectedTimeOfRepair))
            .ForMember(dest => dest.CaseCategory, opts => opts.MapFrom(src => src.CaseCategory))
            .ForMember(dest => dest.CaseIcon, opts => opts.MapFrom(src => src.CaseIcon))
            .ForMember(dest => dest.CaseTypeIndicator, opts => opts.MapFrom(src => src.CaseTypeIndicator))
            .ForMember(dest => dest.CaseType, opts => opts.Ignore())
            .ForMember(dest => dest.LogNotes, opts => opts.MapFrom(src => src.LogNotes != null ? string.Join(Environment.NewLine, src.LogNotes) : null))
            .ForMember(dest => dest.PrimaryContact, options.MapPrimaryContact)
            .ForMember(dest => dest.CommentInfo, options.MapCommentInfo)
            .ForMember(dest => dest.CaseTitle, options.MapCaseTitle)
            .ForMember(dest => dest.CaseReference, options.MapCaseReference)
            .ForMember(dest => dest.CustomerReference, options.MapCustomerReference)
            .ForMember(dest => dest.CustomerProvidedReference, options.MapCustomerProvidedReference)
            .ForMember(dest => dest.ExternalReference, options.MapExternalReference)
            .ForMember(dest => dest.Status, options.MapStatus)
            .ForMember(dest => dest.StatusDescription, options.MapStatusDescription)
            .ForMember(dest => dest.CustomerReportedDate, options.MapCustomerReportedDate)
            .ForMember(dest => dest.CaseCreatedDate, options.MapCaseCreatedDate)
            .ForMember(dest => dest.CaseClearDate, options.MapCaseClearDate)
            .ForMember(dest => dest.CustomerName, options.MapCustomerName)
            .ForMember(dest => dest.AffectedEntityID, options.MapAffectedEntityId)
            .ForMember(dest => dest.AffectedEntityType, options.MapAffectedEntityType)
            .ForMember(dest => dest.AffectedEntityTitle, options.MapAffectedEntityTitle)
            .ForMember(dest => dest.AffectedEntityAlias, options.MapAffectedEntityAlias)
            .ForMember(dest => dest.AffectedSubEntityID, options.MapAffectedSubEntityId)
            .ForMember(dest => dest.AffectedSubEntityType, options.MapAffectedSubEntityType)
            .ForMember(dest => dest.AffectedSubEntityTitle, options.MapAffectedSubEntityTitle)
            .ForMember(dest => dest.AffectedSubEntityAlias, options.MapAffectedSubEntityAlias)
            .ForMember(dest => dest.Type1, options.MapType1)
            .ForMember(dest => dest.Type1Description, options.MapType1Description)
            .ForMember(dest => dest.Type2, options.MapType2)
            .ForMember(dest => dest.Type2Description, options.MapType2Description)
            .ForMember(dest => dest.Type3, options.MapType3)
            .ForMember(dest => dest.Type3Description, options.MapType3Description);
        }

      

        #endregion
    }
}
