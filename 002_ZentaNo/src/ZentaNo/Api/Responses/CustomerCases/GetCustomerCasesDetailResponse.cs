/*
 * Maps case-detail JSON onto nested types: the "payload" object holds an array of Case records, a
 * record count and untyped action items. Newtonsoft.Json binds each property through its
 * JsonProperty key, so renaming a C# property is harmless but changing a key string breaks the
 * binding. A key missing from the JSON leaves its property at the default: null for strings,
 * arrays and objects, and 0 for the one integer field. Almost every field, dates included, is
 * declared as string, so deserialization never checks formats and callers must parse values
 * themselves. There are no methods; data only flows from JSON into these objects.
 */
using Newtonsoft.Json;

namespace ZentaNo.Responses
{
    public class GetCustomerCasesDetailResponse : BaseResponse
    {
        /// <summary>
        /// Stays null when the JSON has no "payload" key, so callers must check it before reading
        /// Cases.
        /// </summary>
        [JsonProperty("payload")] public GetCustomerCasesDetailResponsePayload Payload { get; set; }

        public class GetCustomerCasesDetailResponsePayload
        {
            /// <summary>
            /// Null when "cases" is absent and empty when the JSON array is empty; callers that
            /// loop over it must handle both.
            /// </summary>
            [JsonProperty("cases")] public Case[] Cases { get; set; }

            /// <summary>
            /// Declared as object, so Newtonsoft stores whatever token arrives (a JObject, a JArray
            /// or a primitive) without shaping it into a type.
            /// </summary>
            [JsonProperty("actionItems")] public object ActionItems { get; set; }

            /// <summary>
            /// Kept as text, so a JSON number such as 12 is read into the string "12", and callers
            /// must parse it before doing arithmetic.
            /// </summary>
            [JsonProperty("totalNumberOfRecords")] public string TotalNumberOfRecords { get; set; }
        }

        public class Case
        {
            [JsonProperty("caseInd")] public string CaseInd { get; set; }

            [JsonProperty("caseFriendlyStatus")] public string CaseFriendlyStatus { get; set; }

            [JsonProperty("secondaryContact")] public string SecondaryContact { get; set; }

            /// <summary>
            /// Also untyped, like ActionItems: its content depends entirely on the shape of the
            /// incoming JSON.
            /// </summary>
            [JsonProperty("closeCases")] public object CloseCases { get; set; }

            /// <summary>
            /// Each note is a plain string with no structure imposed; the array is null if the key
            /// is missing.
            /// </summary>
            [JsonProperty("logNotes")] public string[] LogNotes { get; set; }

            [JsonProperty("severityDescription")] public string SeverityDescription { get; set; }

            [JsonProperty("primaryContact")] public string PrimaryContact { get; set; }

            [JsonProperty("commentInfo")] public string CommentInfo { get; set; }

            [JsonProperty("caseTitle")] public string CaseTitle { get; set; }

            [JsonProperty("caseReference")] public string CaseReference { get; set; }

            [JsonProperty("customerReference")] public string CustomerReference { get; set; }

            [JsonProperty("customerProvidedReference")]
            public string CustomerProvidedReference { get; set; }

            [JsonProperty("externalReference")] public string ExternalReference { get; set; }

            [JsonProperty("status")] public string Status { get; set; }

            [JsonProperty("statusDescription")] public string StatusDescription { get; set; }

            /// <summary>
            /// This date and the two that follow are raw strings, so any format passes
            /// deserialization unchanged and unvalidated.
            /// </summary>
            [JsonProperty("customerReportedDate")] public string CustomerReportedDate { get; set; }

            [JsonProperty("caseCreatedDate")] public string CaseCreatedDate { get; set; }

            [JsonProperty("caseClearDate")] public string CaseClearDate { get; set; }

            [JsonProperty("customerName")] public string CustomerName { get; set; }

            [JsonProperty("affectedEntityID")] public string AffectedEntityID { get; set; }

            [JsonProperty("affectedEntityType")] public string AffectedEntityType { get; set; }

            [JsonProperty("affectedEntityTitle")] public string AffectedEntityTitle { get; set; }

            [JsonProperty("affectedEntityAlias")] public string AffectedEntityAlias { get; set; }

            [JsonProperty("affectedSubEntityID")] public string AffectedSubEntityID { get; set; }

            [JsonProperty("affectedSubEntityType")] public string AffectedSubEntityType { get; set; }

            [JsonProperty("affectedSubEntityTitle")] public string AffectedSubEntityTitle { get; set; }

            [JsonProperty("affectedSubEntityAlias")] public string AffectedSubEntityAlias { get; set; }

            [JsonProperty("type1")] public string Type1 { get; set; }

            [JsonProperty("type1Description")] public string Type1Description { get; set; }

            [JsonProperty("type2")] public string Type2 { get; set; }

            [JsonProperty("type2Description")] public string Type2Description { get; set; }

            [JsonProperty("type3")] public string Type3 { get; set; }

            [JsonProperty("type3Description")] public string Type3Description { get; set; }

            [JsonProperty("caseCategory")] public string CaseCategory { get; set; }

            [JsonProperty("caseIcon")] public string CaseIcon { get; set; }

            [JsonProperty("caseTypeIndicator")] public string CaseTypeIndicator { get; set; }

            /// <summary>
            /// The only numeric field in Case: a missing key leaves 0, while a JSON null fails
            /// conversion under Newtonsoft's default settings because int cannot hold null.
            /// </summary>
            [JsonProperty("callOutChargeCounter")] public int CallOutChargeCounter { get; set; }

            [JsonProperty("conditionsCommunicated")]
            public string ConditionsCommunicated { get; set; }

            [JsonProperty("appointmentRequired")] public string AppointmentRequired { get; set; }

            [JsonProperty("bulkFaultIndicator")] public string BulkFaultIndicator { get; set; }

            [JsonProperty("contactNumber")] public string ContactNumber { get; set; }

            [JsonProperty("customerExpectedTimeOfRepair")]
            public string CustomerExpectedTimeOfRepair { get; set; }

            [JsonProperty("priority")] public string Priority { get; set; }

            [JsonProperty("priorityDescription")] public string PriorityDescription { get; set; }

            [JsonProperty("urgency")] public string Urgency { get; set; }

            [JsonProperty("urgencyDescription")] public string UrgencyDescription { get; set; }

            /// <summary>
            /// Severity is untyped, unlike its string companion SeverityDescription, so code that
            /// reads it has to inspect the token type.
            /// </summary>
            [JsonProperty("severity")] public object Severity { get; set; }

            [JsonProperty("contactMediaType")] public string ContactMediaType { get; set; }

            [JsonProperty("contactMediaValue")] public string ContactMediaValue { get; set; }

            [JsonProperty("alternativeContactMediaType")]
            public string AlternativeContactMediaType { get; set; }

            [JsonProperty("alternativeContactMediaValue")]
            public string AlternativeContactMediaValue { get; set; }

            /// <summary>
            /// The key keeps "ID" in upper case while the property ends in "Id"; the attribute, not
            /// the C# name, decides the binding.
            /// </summary>
            [JsonProperty("crmContactID")] public string CrmContactId { get; set; }

            [JsonProperty("sourceSystem")] public string SourceSystem { get; set; }
        }
    }
}
