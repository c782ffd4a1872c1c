  /*
   * Turns the JSON body of a CRM contact-details call into typed objects through Newtonsoft.Json
   * attribute mapping, with no logic of its own; every value is set by the deserializer or by
   * callers through public setters. The root's payload is a CRMContactDetail, which branches into
   * a list of identification documents, one personal-details block and an Addresses block.
   * Addresses in turn holds a list of electronic entries and one street address, which carries its
   * own block of numeric ldh IDs. Members whose shape is left open are typed object and take
   * whatever JSON the service sends.
   */
  using System;
  using System.Collections.Generic;
  using Newtonsoft.Json;

  namespace ZentaNo.Responses
  {
      /// <summary>
      /// Deriving from BaseResponse means its public members are bound from the same JSON document
      /// alongside payload. The nested types below are named from outside as
      /// GetCRMContactDetailsResponse.PersonalDetail and so on.
      /// </summary>
      public class GetCRMContactDetailsResponse : BaseResponse
      {
          /// <summary>
          /// Stays null when the response has no payload key or sends null for it, so callers must
          /// check it before reading any contact data.
          /// </summary>
          [JsonProperty("payload")]
          public CRMContactDetail Payload { get; set; }

          public class CRMContactDetail
          {
              [JsonProperty("personalIdentification")]
              public List<PersonalIdentification> PersonalIdentification { get; set; }

              [JsonProperty("personalDetails")]
              public PersonalDetail PersonalDetails { get; set; }

              [JsonProperty("addresses")]
              public Addresses Addresses { get; set; }

              /// <summary>
              /// Typed object, so a JSON object here arrives as a JObject, an array as a JArray, a
              /// scalar as its plain value, and null or a missing key as null; the same holds for
              /// every object-typed member in this file, and callers must check the runtime type
              /// before use.
              /// </summary>
              [JsonProperty("siteDetails")]
              public object SiteDetails { get; set; }
          }

          /// <summary>
          /// Only the name, demographic and two flag fields are typed; the rest are object and keep
          /// the JSON exactly as Newtonsoft hands it over.
          /// </summary>
          public class PersonalDetail
          {
              [JsonProperty("title")]
              public string Title { get; set; }

              [JsonProperty("firstName")]
              public string FirstName { get; set; }

              [JsonProperty("preferredFirstName")]
              public object PreferredFirstName { get; set; }

              [JsonProperty("middleName")]
              public string MiddleName { get; set; }

              [JsonProperty("lastName")]
              public string LastName { get; set; }

              [JsonProperty("initials")]
              public string Initials { get; set; }

              /// <summary>
              /// Newtonsoft parses an ISO date string such as "1985-03-14T00:00:00" into this
              /// value; null or an absent key leaves it null, while a string it cannot read as a
              /// date makes deserialization throw.
              /// </summary>
              [JsonProperty("birthDate")]
              public DateTime? BirthDate { get; set; }

              [JsonProperty("preferredLanguage")]
              public object PreferredLanguage { get; set; }

              [JsonProperty("gender")]
              public string Gender { get; set; }

              [JsonProperty("birthPlace")]
              public object BirthPlace { get; set; }

              [JsonProperty("maritalStatus")]
              public string MaritalStatus { get; set; }

              /// <summary>
              /// Nullable, so three states survive: true, false, and null for a missing or null
              /// key; RicaCompliancePerformed below behaves the same way.
              /// </summary>
              [JsonProperty("isAnonymous")]
              public bool? IsAnonymous { get; set; }

              [JsonProperty("socialStatus")]
              public object SocialStatus { get; set; }

              [JsonProperty("afterHoursComments")]
              public object AfterHoursComments { get; set; }

              [JsonProperty("ricaCompliancePerformed")]
              public bool? RicaCompliancePerformed { get; set; }

              [JsonProperty("ricaComplianceDate")]
              public object RicaComplianceDate { get; set; }

              [JsonProperty("nickName")]
              public object NickName { get; set; }

              [JsonProperty("jobTitle")]
              public object JobTitle { get; set; }

              [JsonProperty("expertiseLevel")]
              public object ExpertiseLevel { get; set; }

              [JsonProperty("classification")]
              public object Classification { get; set; }

              [JsonProperty("workHours")]
              public object WorkHours { get; set; }

              [JsonProperty("status")]
              public object Status { get; set; }

              [JsonProperty("dietRequirements")]
              public object DietRequirements { get; set; }

              [JsonProperty("recentEvents")]
              public object RecentEvents { get; set; }

              [JsonProperty("anniversary")]
              public object Anniversary { get; set; }

              [JsonProperty("hobbies")]
              public object Hobbies { get; set; }

              [JsonProperty("interests")]
              public object Interests { get; set; }

              [JsonProperty("alternativeContacts")]
              public object AlternativeContacts { get; set; }
          }

          /// <summary>
          /// Holds any number of electronic entries but at most one street address, with the postal
          /// address left untyped.
          /// </summary>
          public class Addresses
          {
              /// <summary>
              /// Null when the key is absent, but an empty list for an empty JSON array, so both
              /// cases need handling before iterating.
              /// </summary>
              [JsonProperty("electronicAddress")]
              public List<ElectronicAddress> ElectronicAddress { get; set; }

              [JsonProperty("streetAddress")]
              public Streetaddress StreetAddress { get; set; }

              [JsonProperty("postalAddress")]
              public object PostalAddress { get; set; }
          }

          /// <summary>
          /// Location fields are strings as the service sends them, so values such as a street
          /// number or postal code keep leading zeros and are not validated here.
          /// </summary>
          public class Streetaddress
          {
              [JsonProperty("streetAddressObjectRef")]
              public string StreetAddressObjectRef { get; set; }

              [JsonProperty("addressType")]
              public string AddressType { get; set; }

              [JsonProperty("unit")]
              public object Unit { get; set; }

              [JsonProperty("floor")]
              public object Floor { get; set; }

              [JsonProperty("buildingName")]
              public object BuildingName { get; set; }

              [JsonProperty("complex")]
              public object Complex { get; set; }

              [JsonProperty("streetNumber")]
              public string StreetNumber { get; set; }

              [JsonProperty("streetName")]
              public string StreetName { get; set; }

              [JsonProperty("suburb")]
              public string Suburb { get; set; }

              [JsonProperty("postalcode")]
              public string Postalcode { get; set; }

              [JsonProperty("city")]
              public string City { get; set; }

              [JsonProperty("province")]
              public string Province { get; set; }

              [JsonProperty("country")]
              public string Country { get; set; }

              [JsonProperty("validityStartDate")]
              public object ValidityStartDate { get; set; }

              [JsonProperty("validityEndDate")]
              public object ValidityEndDate { get; set; }

              [JsonProperty("directionalComments")]
              public object DirectionalComments { get; set; }

              /// <summary>
              /// Latitude and longitude stay text; a caller doing map or distance work must parse
              /// them, for example with double.Parse under CultureInfo.InvariantCulture so that
              /// "-26.2041" is not misread in a culture that uses a comma as decimal separator.
              /// </summary>
              [JsonProperty("latitude")]
              public string Latitude { get; set; }

              [JsonProperty("longitude")]
              public string Longitude { get; set; }

              [JsonProperty("verificationStatus")]
              public string VerificationStatus { get; set; }

              [JsonProperty("note")]
              public object Note { get; set; }

              /// <summary>
              /// Null when the key is absent; otherwise holds the numeric ID set described by
              /// Ldhstreetaddress.
              /// </summary>
              [JsonProperty("ldhStreetAddress")]
              public Ldhstreetaddress LdhStreetAddress { get; set; }
          }

          /// <summary>
          /// One entry of the electronicAddress list: a type and value pair plus several capability
          /// flags.
          /// </summary>
          public class ElectronicAddress
          {
              [JsonProperty("electronicAddressObjectRef")]
              public object ElectronicAddressObjectRef { get; set; }

              [JsonProperty("existingElectronicAddress")]
              public object ExistingElectronicAddress { get; set; }

              [JsonProperty("electronicAddressType")]
              public string ElectronicAddressType { get; set; }

              [JsonProperty("electronicAddressValue")]
              public string ElectronicAddressValue { get; set; }

              [JsonProperty("validityStartDate")]
              public object ValidityStartDate { get; set; }

              [JsonProperty("validityEndDate")]
              public object ValidityEndDate { get; set; }

              [JsonProperty("role")]
              public string Role { get; set; }

              /// <summary>
              /// These flags are plain bool, so an absent key reads as false and cannot be told
              /// apart from an explicit false, and a JSON null for any of them makes Newtonsoft
              /// throw because bool cannot hold null.
              /// </summary>
              [JsonProperty("isPrimaryInd")]
              public bool IsPrimaryInd { get; set; }

              [JsonProperty("smsCompatibleInd")]
              public bool SmsCompatibleInd { get; set; }

              [JsonProperty("mmsCompatibleInd")]
              public bool MmsCompatibleInd { get; set; }

              [JsonProperty("voiceCompatibleInd")]
              public bool VoiceCompatibleInd { get; set; }

              [JsonProperty("faxCompatibleInd")]
              public bool FaxCompatibleInd { get; set; }

              [JsonProperty("excludedApplications")]
              public object ExcludedApplications { get; set; }

              [JsonProperty("preferredApplications")]
              public object PreferredApplications { get; set; }

              [JsonProperty("deleteModeInd")]
              public bool DeleteModeInd { get; set; }
          }

          /// <summary>
          /// Every field is a non-nullable int, so a missing key yields 0 and a JSON null throws; a
          /// number above int.MaxValue (2147483647), such as 3000000000, also makes deserialization
          /// throw instead of wrapping.
          /// </summary>
          public class Ldhstreetaddress
          {
              [JsonProperty("ldhAddressMasterID")]
              public int LdhAddressMasterID { get; set; }

              [JsonProperty("ldhFloorID")]
              public int LdhFloorID { get; set; }

              [JsonProperty("ldhBuildingID")]
              public int LdhBuildingID { get; set; }

              [JsonProperty("ldhBuildingNumberID")]
              public int LdhBuildingNumberID { get; set; }

              [JsonProperty("ldhStreetID")]
              public int LdhStreetID { get; set; }

              [JsonProperty("ldhSuburbID")]
              public int LdhSuburbID { get; set; }

              [JsonProperty("ldhTownID")]
              public int LdhTownID { get; set; }

              [JsonProperty("ldhProvinceID")]
              public int LdhProvinceID { get; set; }

              [JsonProperty("ldhCountryID")]
              public int LdhCountryID { get; set; }
          }

          /// <summary>
          /// One identity document; the list on CRMContactDetail can hold several, and IsDefault is
          /// the field that can mark one of them.
          /// </summary>
          public class PersonalIdentification
          {
              [JsonProperty("personalIdentificationObjectRef")]
              public string PersonalIdentificationObjectRef { get; set; }

              /// <summary>
              /// Nullable, so an entry may carry no default flag at all; code choosing a default
              /// document cannot assume that exactly one entry is true.
              /// </summary>
              [JsonProperty("isDefault")]
              public bool? IsDefault { get; set; }

              [JsonProperty("documentType")]
              public string DocumentType { get; set; }

              [JsonProperty("documentNumber")]
              public string DocumentNumber { get; set; }

              [JsonProperty("jurisdictionType")]
              public string JurisdictionType { get; set; }

              [JsonProperty("issuingCountry")]
              public string IssuingCountry { get; set; }

              /// <summary>
              /// Both validity dates are declared as strings, unlike BirthDate, so no date
              /// validation happens here and callers must parse them themselves.
              /// </summary>
              [JsonProperty("validityStartDate")]
              public string ValidityStartDate { get; set; }

              [JsonProperty("validityEndDate")]
              public string ValidityEndDate { get; set; }

              /// <summary>
              /// Non-nullable, so an absent key reads as false.
              /// </summary>
              [JsonProperty("passportValidationRequired")]
              public bool PassportValidationRequired { get; set; }

              [JsonProperty("visaType")]
              public object VisaType { get; set; }

              [JsonProperty("visaExpiryDate")]
              public object VisaExpiryDate { get; set; }
          }
      }
  }
