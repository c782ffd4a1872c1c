/*
 * Defines the object tree that Newtonsoft.Json fills from a JSON reply whose top-level "payload"
 * key holds an array of entries. Each entry carries an identifier string, a details object and a
 * contact object. The details class links to nested classes for bill settings, document and cycle
 * settings, invoicing run data, a prepaid account and a physical-plus-postal address. None of the
 * classes holds logic or shared state: every member is a read-write auto-property that the
 * serializer sets through the key named in its JsonProperty attribute. Properties typed object
 * accept any JSON value, while string, int and class-typed properties only accept values that
 * convert to that type.
 */
namespace ZentaNo.Responses
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    /// <summary>
    /// Root object of the reply; only the "payload" key is mapped, so Newtonsoft's default member
    /// handling skips any other top-level key instead of failing.
    /// </summary>
    public class GetCustomerBillingAccountInformationResponse
    {

        /// <summary>
        /// Stays null when "payload" is absent or JSON null, becomes an empty list for [], and
        /// otherwise gets one Payload per array element in array order, so callers must check for
        /// null before iterating.
        /// </summary>
        [JsonProperty("payload")]
        public List<Payload> AccountInformations { get; set; }


        /// <summary>
        /// One array element of the payload: the identifier string with its two nested objects,
        /// either of which stays null if its key is missing or null.
        /// </summary>
        public class Payload
        {
            /// <summary>
            /// The attribute text is the key looked up when reading and the key written when
            /// serializing, so it has to stay exactly as spelled here for existing replies to keep
            /// binding.
            /// </summary>
            [JsonProperty("billingArangementId")]
            public string BillingArangementId { get; set; }

            /// <summary>
            /// Holds the account's bill, document, invoicing, prepaid and address sub-objects.
            /// </summary>
            [JsonProperty("baDetails")]
            public Badetails BaDetails { get; set; }

            /// <summary>
            /// Contact and role data for the entry, bound to the separate Contactinfo class.
            /// </summary>
            [JsonProperty("contactInfo")]
            public Contactinfo ContactInfo { get; set; }
        }

        /// <summary>
        /// Account-level details; the class-typed members fan out to the bill, document, invoicing,
        /// prepaid and address classes declared below.
        /// </summary>
        public class Badetails
        {
            [JsonProperty("billingArrangementBillInfo")]
            public Billingarrangementbillinfo BillingArrangementBillInfo { get; set; }

            [JsonProperty("documentInformation")]
            public Documentinformation DocumentInformation { get; set; }

            [JsonProperty("invoicingInformation")]
            public Invoicinginformation InvoicingInformation { get; set; }

            /// <summary>
            /// Typed object, so a string, number or null all bind without error; a non-null value
            /// arrives as a Json.NET token whose type a caller must inspect before converting it.
            /// </summary>
            [JsonProperty("accountNumber")]
            public object AccountNumber { get; set; }

            [JsonProperty("bANumber")]
            public object BANumber { get; set; }

            [JsonProperty("billingArrangementStatus")]
            public string BillingArrangementStatus { get; set; }

            [JsonProperty("billingArrangementAlias")]
            public object BillingArrangementAlias { get; set; }

            [JsonProperty("billingArrangementCreationDate")]
            public object BillingArrangementCreationDate { get; set; }

            /// <summary>
            /// An int cannot take JSON null, so a null here makes deserialization throw, while a
            /// missing key leaves the default 0; the same holds for every int property in this
            /// file.
            /// </summary>
            [JsonProperty("businessEntityID")]
            public int BusinessEntityID { get; set; }

            /// <summary>
            /// Bound independently of the customerAccountID inside prepaidAccount, so the two
            /// values are not kept in step by this code.
            /// </summary>
            [JsonProperty("customerAccountID")]
            public int CustomerAccountID { get; set; }

            [JsonProperty("openDate")]
            public object OpenDate { get; set; }

            /// <summary>
            /// Declared as string, so the date is handed to callers as text, unlike the sibling
            /// date fields typed object.
            /// </summary>
            [JsonProperty("statusDate")]
            public string StatusDate { get; set; }

            [JsonProperty("postpaidChannel")]
            public object PostpaidChannel { get; set; }

            [JsonProperty("prepaidAccount")]
            public Prepaidaccount PrepaidAccount { get; set; }

            /// <summary>
            /// The mixed case in the key is part of the contract; because Json.NET falls back to a
            /// case-insensitive name match when reading, a key differing only in case would still
            /// bind here.
            /// </summary>
            [JsonProperty("reportingOnlyINdicator")]
            public string ReportingOnlyINdicator { get; set; }

            /// <summary>
            /// Taken as an int, so a quoted numeric value in the JSON is converted and non-numeric
            /// text makes deserialization fail.
            /// </summary>
            [JsonProperty("barFMCIndicator")]
            public int BarFMCIndicator { get; set; }

            /// <summary>
            /// Under this parent the "addressInformation" key binds to the typed PhysicalAddress
            /// class, whereas the same key inside contactInfo is kept as a raw object.
            /// </summary>
            [JsonProperty("addressInformation")]
            public PhysicalAddress AddressInformation { get; set; }

            [JsonProperty("firstName")]
            public object FirstName { get; set; }

            [JsonProperty("lastName")]
            public object LastName { get; set; }

            [JsonProperty("salutation")]
            public object Salutation { get; set; }

            [JsonProperty("accountName")]
            public object AccountName { get; set; }
        }

        /// <summary>
        /// Settings for how bills are produced and delivered; only the frequency is a number and
        /// several other members are strings or raw values.
        /// </summary>
        public class Billingarrangementbillinfo
        {
            /// <summary>
            /// A missing key yields 0, so a caller cannot tell an absent frequency from an explicit
            /// zero.
            /// </summary>
            [JsonProperty("productionFrequency")]
            public int ProductionFrequency { get; set; }

            [JsonProperty("productionIndicator")]
            public object ProductionIndicator { get; set; }

            [JsonProperty("itemizedTaxIndicator")]
            public object ItemizedTaxIndicator { get; set; }

            /// <summary>
            /// Format and language arrive as plain strings with no mapping to an enum, so any value
            /// the service sends is accepted unchanged.
            /// </summary>
            [JsonProperty("billFormat")]
            public string BillFormat { get; set; }

            [JsonProperty("billLanguage")]
            public string BillLanguage { get; set; }

            /// <summary>
            /// Kept as text like StatusDate; any date parsing is left to the caller.
            /// </summary>
            [JsonProperty("dueDate")]
            public string DueDate { get; set; }

            [JsonProperty("nameOnBill")]
            public object NameOnBill { get; set; }

            [JsonProperty("careOf")]
            public object CareOf { get; set; }

            [JsonProperty("tradeName")]
            public object TradeName { get; set; }

            [JsonProperty("clientBranchCode")]
            public object ClientBranchCode { get; set; }

            /// <summary>
            /// A plain string with no format check at this layer.
            /// </summary>
            [JsonProperty("emailAddress")]
            public string EmailAddress { get; set; }

            [JsonProperty("mmsIndicator")]
            public object MmsIndicator { get; set; }

            [JsonProperty("mmsTargetNumber")]
            public object MmsTargetNumber { get; set; }

            [JsonProperty("mmsNumber")]
            public object MmsNumber { get; set; }
        }

        /// <summary>
        /// Document and billing-cycle settings; the int members default to 0 when their keys are
        /// absent, and the object members keep whatever JSON value arrives.
        /// </summary>
        public class Documentinformation
        {
            [JsonProperty("billFrequency")]
            public int BillFrequency { get; set; }

            [JsonProperty("billingReferenceDate")]
            public object BillingReferenceDate { get; set; }

            /// <summary>
            /// Bound as int, so a fractional or out-of-range number in the JSON makes
            /// deserialization fail rather than being truncated.
            /// </summary>
            [JsonProperty("productionUpLimit")]
            public int ProductionUpLimit { get; set; }

            [JsonProperty("billingCycleDay")]
            public object BillingCycleDay { get; set; }

            /// <summary>
            /// Key spelled as written in the attribute; renaming only the C# property keeps binding
            /// intact, changing the attribute text does not.
            /// </summary>
            [JsonProperty("cycleBusinesEntity")]
            public int CycleBusinesEntity { get; set; }

            /// <summary>
            /// Both cycleCloseDay and dueDays are ints that read 0 when absent, so 0 is not a
            /// reliable sign that the service sent a real value.
            /// </summary>
            [JsonProperty("cycleCloseDay")]
            public int CycleCloseDay { get; set; }

            /// <summary>
            /// This document-level cycle code is a separate property from
            /// Invoicinginformation.CycleCode; nothing here ties the two together.
            /// </summary>
            [JsonProperty("cycleCode")]
            public int CycleCode { get; set; }

            [JsonProperty("cycleDescription")]
            public object CycleDescription { get; set; }

            [JsonProperty("cycleFrequency")]
            public object CycleFrequency { get; set; }

            [JsonProperty("cycleFrequencyMultiplier")]
            public int CycleFrequencyMultiplier { get; set; }

            [JsonProperty("cyclePopulationCode")]
            public object CyclePopulationCode { get; set; }

            [JsonProperty("cyclePopulationDescription")]
            public object CyclePopulationDescription { get; set; }

            [JsonProperty("documentProduceIndicator")]
            public object DocumentProduceIndicator { get; set; }

            [JsonProperty("documentFormat")]
            public object DocumentFormat { get; set; }

            [JsonProperty("documentType")]
            public object DocumentType { get; set; }

            /// <summary>
            /// Whole days as an int; JSON null makes deserialization throw like the other int
            /// members.
            /// </summary>
            [JsonProperty("dueDays")]
            public int DueDays { get; set; }

            [JsonProperty("printingCategoryCode")]
            public object PrintingCategoryCode { get; set; }

            [JsonProperty("printingCategoryEffectiveDate")]
            public object PrintingCategoryEffectiveDate { get; set; }

            [JsonProperty("printCategoryExpirationDate")]
            public object PrintCategoryExpirationDate { get; set; }

            [JsonProperty("tempPrintingCategoryExpirationDate")]
            public object TempPrintingCategoryExpirationDate { get; set; }

            [JsonProperty("tempPrintingCategoryEffectiveDate")]
            public object TempPrintingCategoryEffectiveDate { get; set; }

            [JsonProperty("tempPrintingCategoryCode")]
            public object TempPrintingCategoryCode { get; set; }

            [JsonProperty("zeroBalanceIndicator")]
            public object ZeroBalanceIndicator { get; set; }
        }

        /// <summary>
        /// Figures for an invoicing cycle run: numeric identifiers as ints, period dates and
        /// statuses as raw objects.
        /// </summary>
        public class Invoicinginformation
        {
            [JsonProperty("cycleCode")]
            public int CycleCode { get; set; }

            [JsonProperty("cycleInstance")]
            public int CycleInstance { get; set; }

            [JsonProperty("cycleNumber")]
            public int CycleNumber { get; set; }

            [JsonProperty("cyclePeriodStart")]
            public object CyclePeriodStart { get; set; }

            [JsonProperty("cyclePeriodEnd")]
            public object CyclePeriodEnd { get; set; }

            /// <summary>
            /// The attribute keeps the key's exact casing; the C# name copies it so the two can be
            /// matched by eye.
            /// </summary>
            [JsonProperty("cYcleRunDate")]
            public object CYcleRunDate { get; set; }

            [JsonProperty("cycleSequenceRun")]
            public int CycleSequenceRun { get; set; }

            [JsonProperty("cycleYear")]
            public int CycleYear { get; set; }

            /// <summary>
            /// Another int key that falls back to 0 when missing, which callers comparing periods
            /// need to allow for.
            /// </summary>
            [JsonProperty("periodKey")]
            public int PeriodKey { get; set; }

            [JsonProperty("cycleStatus")]
            public object CycleStatus { get; set; }

            [JsonProperty("lastCycleStatus")]
            public object LastCycleStatus { get; set; }

            /// <summary>
            /// Defaults to 0 when absent, so it cannot tell "no prior document" apart from a
            /// missing field.
            /// </summary>
            [JsonProperty("lastDocumentID")]
            public int LastDocumentID { get; set; }

            [JsonProperty("lastProductionDate")]
            public object LastProductionDate { get; set; }
        }

        /// <summary>
        /// Prepaid account data nested under the details object; identifiers are ints and
        /// descriptive fields are raw objects.
        /// </summary>
        public class Prepaidaccount
        {
            [JsonProperty("billingArrangementName")]
            public object BillingArrangementName { get; set; }

            /// <summary>
            /// Bound on its own from the prepaid block; it is not taken from the payload's
            /// billingArangementId string, which is a different key and type.
            /// </summary>
            [JsonProperty("billingArrangementID")]
            public int BillingArrangementID { get; set; }

            [JsonProperty("customerAccountID")]
            public int CustomerAccountID { get; set; }

            [JsonProperty("prepaidAccountDescription")]
            public object PrepaidAccountDescription { get; set; }

            [JsonProperty("paymentMethod")]
            public object PaymentMethod { get; set; }

            [JsonProperty("recurringFrequencyType")]
            public object RecurringFrequencyType { get; set; }

            [JsonProperty("recurringFrequencyValue")]
            public object RecurringFrequencyValue { get; set; }

            [JsonProperty("recurringFrequencyAmount")]
            public object RecurringFrequencyAmount { get; set; }

            [JsonProperty("alias")]
            public object Alias { get; set; }

            [JsonProperty("authorizationNumber")]
            public object AuthorizationNumber { get; set; }

            [JsonProperty("authorizationStatus")]
            public object AuthorizationStatus { get; set; }

            /// <summary>
            /// Both payment-means and account-reference values are ints, so a reply that sends them
            /// as non-numeric strings fails to deserialize.
            /// </summary>
            [JsonProperty("paymentMeansIdentifier")]
            public int PaymentMeansIdentifier { get; set; }

            [JsonProperty("prepaidAccountReference")]
            public int PrepaidAccountReference { get; set; }

            [JsonProperty("status")]
            public object Status { get; set; }
        }

        /// <summary>
        /// Contact and role data; apart from the customer ID and name strings every member is typed
        /// object and keeps whatever JSON value arrives.
        /// </summary>
        public class Contactinfo
        {
            /// <summary>
            /// Typed object here, so the nested address stays a raw token rather than a
            /// PhysicalAddress; reading its parts needs token access by key.
            /// </summary>
            [JsonProperty("addressInformation")]
            public object AddressInformation { get; set; }

            [JsonProperty("roleName")]
            public object RoleName { get; set; }

            [JsonProperty("roleStartDate")]
            public object RoleStartDate { get; set; }

            [JsonProperty("roleEndDate")]
            public object RoleEndDate { get; set; }

            [JsonProperty("additionalName")]
            public object AdditionalName { get; set; }

            [JsonProperty("formattedName")]
            public object FormattedName { get; set; }

            [JsonProperty("roleNameReferenceIdentifier")]
            public object RoleNameReferenceIdentifier { get; set; }

            /// <summary>
            /// Organization and person blocks are also kept as raw values, so a nested JSON object
            /// arrives as a token, not as a typed class.
            /// </summary>
            [JsonProperty("organizationInformation")]
            public object OrganizationInformation { get; set; }

            [JsonProperty("personInformation")]
            public object PersonInformation { get; set; }

            [JsonProperty("contactRoleReference")]
            public object ContactRoleReference { get; set; }

            [JsonProperty("entityType")]
            public object EntityType { get; set; }

            [JsonProperty("entityID")]
            public object EntityID { get; set; }

            [JsonProperty("personID")]
            public object PersonID { get; set; }

            [JsonProperty("organizationID")]
            public object OrganizationID { get; set; }

            [JsonProperty("customerProfileID")]
            public object CustomerProfileID { get; set; }

            /// <summary>
            /// Customer ID and name are the only typed members in this class, so they are the
            /// fields callers can use without inspecting tokens.
            /// </summary>
            [JsonProperty("customerID")]
            public string CustomerID { get; set; }

            [JsonProperty("customerName")]
            public string CustomerName { get; set; }

            /// <summary>
            /// Currency and VAT number stay untyped; any conversion or validation is left to the
            /// caller.
            /// </summary>
            [JsonProperty("preferredCurrency")]
            public object PreferredCurrency { get; set; }

            [JsonProperty("vatRegistrationNumber")]
            public object VatRegistrationNumber { get; set; }
        }

        /// <summary>
        /// Holds two parallel groups of address fields in one flat class, physical-prefixed and
        /// postal-prefixed, each with text parts and int reference IDs.
        /// </summary>
        public class PhysicalAddress
        {
            /// <summary>
            /// Generic address identity fields precede the physical group; they are raw objects and
            /// may be null independently of the parts below.
            /// </summary>
            [JsonProperty("addressIdentifier")]
            public object AddressIdentifier { get; set; }

            [JsonProperty("addressType")]
            public object AddressType { get; set; }

            [JsonProperty("addressValue")]
            public object AddressValue { get; set; }

            [JsonProperty("validityEndDate")]
            public object ValidityEndDate { get; set; }

            [JsonProperty("validityStartDate")]
            public object ValidityStartDate { get; set; }

            [JsonProperty("physicalAddressIdentifier")]
            public object PhysicalAddressIdentifier { get; set; }

            [JsonProperty("physicalAddressType")]
            public object PhysicalAddressType { get; set; }

            [JsonProperty("physicalAddressFormat")]
            public object PhysicalAddressFormat { get; set; }

            [JsonProperty("physicalApartment")]
            public object PhysicalApartment { get; set; }

            [JsonProperty("physicalCity")]
            public object PhysicalCity { get; set; }

            [JsonProperty("physicalCountry")]
            public object PhysicalCountry { get; set; }

            [JsonProperty("physicalFloor")]
            public object PhysicalFloor { get; set; }

            [JsonProperty("physicalLatitude")]
            public object PhysicalLatitude { get; set; }

            [JsonProperty("physicalLongitude")]
            public object PhysicalLongitude { get; set; }

            /// <summary>
            /// Postal code, street name, street number, town and suburb are the physical parts
            /// bound as strings; the rest of the physical text parts are raw objects.
            /// </summary>
            [JsonProperty("physicalPostalCode")]
            public string PhysicalPostalCode { get; set; }

            [JsonProperty("physicalRoom")]
            public object PhysicalRoom { get; set; }

            [JsonProperty("physicalProvince")]
            public object PhysicalProvince { get; set; }

            [JsonProperty("physicalTimeZone")]
            public object PhysicalTimeZone { get; set; }

            [JsonProperty("physicalStreetName")]
            public string PhysicalStreetName { get; set; }

            [JsonProperty("physicalStreetNumber")]
            public string PhysicalStreetNumber { get; set; }

            [JsonProperty("physicalTown")]
            public string PhysicalTown { get; set; }

            /// <summary>
            /// The four free-text address lines are kept untyped, so each may be null, a string or
            /// another JSON value.
            /// </summary>
            [JsonProperty("physicalAddressLine1")]
            public object PhysicalAddressLine1 { get; set; }

            [JsonProperty("physicalAddressLine2")]
            public object PhysicalAddressLine2 { get; set; }

            [JsonProperty("physicalAddressLine3")]
            public object PhysicalAddressLine3 { get; set; }

            [JsonProperty("physicalAddressLine4")]
            public object PhysicalAddressLine4 { get; set; }

            [JsonProperty("physicalStartDate")]
            public object PhysicalStartDate { get; set; }

            [JsonProperty("physicalEndDate")]
            public object PhysicalEndDate { get; set; }

            [JsonProperty("physicalSuburb")]
            public string PhysicalSuburb { get; set; }

            [JsonProperty("physicalComplex")]
            public object PhysicalComplex { get; set; }

            [JsonProperty("physicalBuildingName")]
            public object PhysicalBuildingName { get; set; }

            [JsonProperty("physicalDirectionalComments")]
            public object PhysicalDirectionalComments { get; set; }

            [JsonProperty("physicalPOBox")]
            public object PhysicalPOBox { get; set; }

            [JsonProperty("physicalPrivateBag")]
            public object PhysicalPrivateBag { get; set; }

            [JsonProperty("physicalPostnetSuite")]
            public object PhysicalPostnetSuite { get; set; }

            [JsonProperty("physicalNote")]
            public object PhysicalNote { get; set; }

            [JsonProperty("physicalVerificationStatus")]
            public object PhysicalVerificationStatus { get; set; }

            /// <summary>
            /// The physical int IDs read 0 when their keys are absent and throw on JSON null, so a
            /// 0 should be treated as "not supplied".
            /// </summary>
            [JsonProperty("physicalLRProvinceID")]
            public int PhysicalLRProvinceID { get; set; }

            [JsonProperty("physicalLRCountryID")]
            public int PhysicalLRCountryID { get; set; }

            [JsonProperty("physicalLRTownID")]
            public int PhysicalLRTownID { get; set; }

            [JsonProperty("physicalLRSuburbID")]
            public int PhysicalLRSuburbID { get; set; }

            [JsonProperty("physicalStreetID")]
            public int PhysicalStreetID { get; set; }

            [JsonProperty("physicalLRAddressMasterID")]
            public int PhysicalLRAddressMasterID { get; set; }

            [JsonProperty("physicalLRBuildingID")]
            public int PhysicalLRBuildingID { get; set; }

            [JsonProperty("physicalFloorID")]
            public int PhysicalFloorID { get; set; }

            [JsonProperty("physicalBuildingNumberID")]
            public int PhysicalBuildingNumberID { get; set; }

            [JsonProperty("physicalPrivateBagID")]
            public int PhysicalPrivateBagID { get; set; }

            [JsonProperty("physicalPostnetID")]
            public int PhysicalPostnetID { get; set; }

            /// <summary>
            /// The postal group starts here and mirrors the physical one, but all of its text parts
            /// are raw objects, including the street name and number that are strings in the
            /// physical group.
            /// </summary>
            [JsonProperty("postalAddressIdentifier")]
            public object PostalAddressIdentifier { get; set; }

            [JsonProperty("postalAddressType")]
            public object PostalAddressType { get; set; }

            [JsonProperty("postalAddressFormat")]
            public object PostalAddressFormat { get; set; }

            /// <summary>
            /// The mixed-case key is matched as written; keep the attribute text unchanged when
            /// touching this property.
            /// </summary>
            [JsonProperty("postalCIty")]
            public object PostalCIty { get; set; }

            [JsonProperty("postalCountry")]
            public object PostalCountry { get; set; }

            [JsonProperty("postalAddressCode")]
            public object PostalAddressCode { get; set; }

            [JsonProperty("postalPOBox")]
            public object PostalPOBox { get; set; }

            [JsonProperty("postalProvince")]
            public object PostalProvince { get; set; }

            [JsonProperty("postalTimeZone")]
            public object PostalTimeZone { get; set; }

            [JsonProperty("postalTown")]
            public object PostalTown { get; set; }

            [JsonProperty("postalAddressLine1")]
            public object PostalAddressLine1 { get; set; }

            [JsonProperty("postalAddressLine2")]
            public object PostalAddressLine2 { get; set; }

            [JsonProperty("postalAddressLine3")]
            public object PostalAddressLine3 { get; set; }

            [JsonProperty("postalAddressLine4")]
            public object PostalAddressLine4 { get; set; }

            [JsonProperty("postalStartDate")]
            public object PostalStartDate { get; set; }

            [JsonProperty("postalEndDate")]
            public object PostalEndDate { get; set; }

            [JsonProperty("postalSuburb")]
            public object PostalSuburb { get; set; }

            [JsonProperty("postalStreetName")]
            public object PostalStreetName { get; set; }

            [JsonProperty("postalStreetNumber")]
            public object PostalStreetNumber { get; set; }

            [JsonProperty("postalLatitude")]
            public object PostalLatitude { get; set; }

            [JsonProperty("postalLongitude")]
            public object PostalLongitude { get; set; }

            [JsonProperty("postalComplex")]
            public object PostalComplex { get; set; }

            [JsonProperty("postalBuildingName")]
            public object PostalBuildingName { get; set; }

            [JsonProperty("postalFloor")]
            public object PostalFloor { get; set; }

            [JsonProperty("postalUnit")]
            public object PostalUnit { get; set; }

            [JsonProperty("postalDirectionalComments")]
            public object PostalDirectionalComments { get; set; }

            [JsonProperty("postalPrivateBag")]
            public object PostalPrivateBag { get; set; }

            [JsonProperty("postalPostnetSuite")]
            public object PostalPostnetSuite { get; set; }

            [JsonProperty("postalNote")]
            public object PostalNote { get; set; }

            [JsonProperty("postalVerificationStatus")]
            public object PostalVerificationStatus { get; set; }

            /// <summary>
            /// Postal reference IDs follow the same int rules as the physical ones: 0 when missing,
            /// an exception on null.
            /// </summary>
            [JsonProperty("postalLRCountryID")]
            public int PostalLRCountryID { get; set; }

            [JsonProperty("postalLRProvinceID")]
            public int PostalLRProvinceID { get; set; }

            [JsonProperty("postalLRTownID")]
            public int PostalLRTownID { get; set; }

            [JsonProperty("postalLRSuburbID")]
            public int PostalLRSuburbID { get; set; }

            [JsonProperty("postalStreetID")]
            public int PostalStreetID { get; set; }

            [JsonProperty("postalLRAddressMasterID")]
            public int PostalLRAddressMasterID { get; set; }

            [JsonProperty("postalLRBuildingID")]
            public int PostalLRBuildingID { get; set; }

            [JsonProperty("postalFloorID")]
            public int PostalFloorID { get; set; }

            [JsonProperty("postalBuildingNumberID")]
            public int PostalBuildingNumberID { get; set; }

            [JsonProperty("postalPrivateBagID")]
            public int PostalPrivateBagID { get; set; }

            /// <summary>
            /// Last member of the postal group; adding a field to either group means a new property
            /// with its own JsonProperty key.
            /// </summary>
            [JsonProperty("postalPostnetID")]
            public int PostalPostnetID { get; set; }
        }
    }
}
