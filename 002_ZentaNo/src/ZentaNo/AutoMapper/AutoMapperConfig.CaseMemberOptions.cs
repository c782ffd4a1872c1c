/*
 * These methods configure individual members of the AutoMapper map from
 * GetCustomerCasesDetailResponse.Case to CustomerCasesDetailModel.Case, each receiving the option
 * expression for one destination member. Most copy a string property of the same name straight
 * across. Status goes through TrackingItemStatusStringToEnumResolver to become a
 * TrackingItemStatus. Three date members are parsed from strings, with null falling back to a
 * default DateTime. The methods keep no state, so they can be registered in any order, and each
 * acts only on the member whose option it is given.
 */
using System;
using System.Globalization;
using AutoMapper;
using AutoMapper.Mappers;
using ZentaNo.Enumerations;
using ZentaNo.Models;
using ZentaNo.Responses;

namespace ZentaNo.AutoMapper
{
  public static partial class AutoMapperConfig
  {
    private sealed partial class MemberOptions
    {
      /// <summary>
      /// The generic arguments pin the source, destination and member type, so a method can only be
      /// handed the option for a string member of this case map; a mismatch fails at compile time
      /// rather than at mapping.
      /// </summary>
      internal void MapPrimaryContact(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.PrimaryContact);
      }

      internal void MapCommentInfo(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.CommentInfo);
      }

      internal void MapCaseTitle(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.CaseTitle);
      }

      /// <summary>
      /// Like the other string copies, a null source value is passed through as null.
      /// </summary>
      internal void MapCaseReference(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.CaseReference);
      }

      internal void MapCustomerReference(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.CustomerReference);
      }

      internal void MapCustomerProvidedReference(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.CustomerProvidedReference);
      }

      internal void MapExternalReference(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.ExternalReference);
      }

      /// <summary>
      /// The member type is TrackingItemStatus, so the raw string cannot be assigned directly and
      /// needs the resolver.
      /// </summary>
      internal void MapStatus(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, TrackingItemStatus> opt)
      {
        // The resolver receives the source Status string and produces the enum value; how unknown
        // or null text is handled is decided there, not here.
        opt.MapFrom<TrackingItemStatusStringToEnumResolver, string>(src => src.Status);
      }

      internal void MapStatusDescription(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.StatusDescription);
      }

      /// <summary>
      /// A null source string becomes new DateTime(), which is DateTime.MinValue (year 1, January
      /// 1, midnight), so callers cannot tell a missing date from that value.
      /// </summary>
      internal void MapCustomerReportedDate(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, DateTime> opt)
      {
        // Invariant culture fixes the reading of ambiguous text: "03/04/2021" parses as March 4,
        // not April 3. Any non-null string that is not a recognisable date makes DateTime.Parse
        // throw FormatException while the object is being mapped. With no DateTimeStyles given,
        // text carrying an offset or a trailing "Z" is converted to local time.
        opt.MapFrom(src => src.CustomerReportedDate != null
          ? DateTime.Parse(src.CustomerReportedDate, CultureInfo.InvariantCulture)
          : new DateTime());
      }

      /// <summary>
      /// Same rule as the reported date: null gives DateTime.MinValue, and other text is parsed
      /// with the invariant culture and throws if unparseable.
      /// </summary>
      internal void MapCaseCreatedDate(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, DateTime> opt)
      {
        opt.MapFrom(src => src.CaseCreatedDate != null
          ? DateTime.Parse(src.CaseCreatedDate, CultureInfo.InvariantCulture)
          : new DateTime());
      }

      /// <summary>
      /// Same null fallback and parsing as the other two dates; an uncleared case with a null clear
      /// date maps to DateTime.MinValue, not to a nullable empty value.
      /// </summary>
      internal void MapCaseClearDate(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, DateTime> opt)
      {
        opt.MapFrom(src => src.CaseClearDate != null
          ? DateTime.Parse(src.CaseClearDate, CultureInfo.InvariantCulture)
          : new DateTime());
      }

      internal void MapCustomerName(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.CustomerName);
      }

      /// <summary>
      /// The source property is spelled AffectedEntityID, while the destination member is spelled
      /// differently, so this explicit mapping is needed.
      /// </summary>
      internal void MapAffectedEntityId(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.AffectedEntityID);
      }

      internal void MapAffectedEntityType(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.AffectedEntityType);
      }

      internal void MapAffectedEntityTitle(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.AffectedEntityTitle);
      }

      internal void MapAffectedEntityAlias(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.AffectedEntityAlias);
      }

      /// <summary>
      /// As with the entity ID, the source property is AffectedSubEntityID, so this member is
      /// mapped explicitly.
      /// </summary>
      internal void MapAffectedSubEntityId(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.AffectedSubEntityID);
      }

      internal void MapAffectedSubEntityType(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.AffectedSubEntityType);
      }

      internal void MapAffectedSubEntityTitle(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.AffectedSubEntityTitle);
      }

      internal void MapAffectedSubEntityAlias(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.AffectedSubEntityAlias);
      }

      /// <summary>
      /// Type1 to Type3 and their descriptions are copied as plain strings with no lookup or
      /// validation.
      /// </summary>
      internal void MapType1(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.Type1);
      }

      internal void MapType1Description(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.Type1Description);
      }

      internal void MapType2(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.Type2);
      }

      internal void MapType2Description(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.Type2Description);
      }

      internal void MapType3(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.Type3);
      }

      /// <summary>
      /// This is the last member mapping; the value is copied unchanged, and null stays null.
      /// </summary>
      internal void MapType3Description(IMemberConfigurationExpression<GetCustomerCasesDetailResponse.Case, CustomerCasesDetailModel.Case, string> opt)
      {
        opt.MapFrom(src => src.Type3Description);
      }
    }
  }
}
