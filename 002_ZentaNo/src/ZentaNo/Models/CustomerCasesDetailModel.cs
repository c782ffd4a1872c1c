/*
 * Result of a customer case lookup: a list of cases, action text and a total record count. The
 * nested Case type flattens one case into identifiers, contact details, the affected entity and
 * sub-entity, three levels of type codes with descriptions, dates and priority fields. Only Status
 * and CaseType are enumerations; most other codes stay as strings beside their description text.
 * Nothing here fills, sorts or checks any value.
 */
using System;
using System.Collections.Generic;
using ZentaNo.Enumerations;

namespace ZentaNo.Models
{
    public class CustomerCasesDetailModel
    {
        public List<Case> Cases { get; set; }

        public string ActionItems { get; set; }

        /// <summary>
        /// Stored apart from Cases and not computed from its count here, so the two can differ.
        /// </summary>
        public int TotalNumberOfRecords { get; set; }

        /// <summary>
        /// Nested, so code outside this type refers to it as CustomerCasesDetailModel.Case.
        /// </summary>
        public class Case
        {
            public string CaseInd { get; set; }

            public string CaseFriendlyStatus { get; set; }

            public string SecondaryContact { get; set; }

            public string CloseCases { get; set; }

            public string LogNotes { get; set; }

            public string SeverityDescription { get; set; }

            public string PrimaryContact { get; set; }

            public string CommentInfo { get; set; }

            public string CaseTitle { get; set; }

            public string CaseReference { get; set; }

            public string CustomerReference { get; set; }

            public string CustomerProvidedReference { get; set; }

            public string ExternalReference { get; set; }
            
            /// <summary>
            /// Typed status paired with the StatusDescription text; the text is not derived from
            /// the enum here.
            /// </summary>
            public TrackingItemStatus Status { get; set; }

            public string StatusDescription { get; set; }

            public DateTime CustomerReportedDate { get; set; }

            public DateTime CaseCreatedDate { get; set; }

            /// <summary>
            /// Non-nullable, so if never assigned it holds default(DateTime), which is
            /// DateTime.MinValue, rather than null. The same applies to the other two case dates.
            /// </summary>
            public DateTime CaseClearDate { get; set; }

            public string CustomerName { get; set; }

            public string AffectedEntityID { get; set; }

            public string AffectedEntityType { get; set; }

            public string AffectedEntityTitle { get; set; }

            public string AffectedEntityAlias { get; set; }

            public string AffectedSubEntityID { get; set; }

            public string AffectedSubEntityType { get; set; }

            public string AffectedSubEntityTitle { get; set; }

            public string AffectedSubEntityAlias { get; set; }

            /// <summary>
            /// The Type1 to Type3 codes each pair with a description string; nothing links the
            /// levels to each other here.
            /// </summary>
            public string Type1 { get; set; }

            public string Type1Description { get; set; }

            public string Type2 { get; set; }

            public string Type2Description { get; set; }

            public string Type3 { get; set; }

            public string Type3Description { get; set; }

            public string CaseCategory { get; set; }

            public string CaseIcon { get; set; }

            public string CaseTypeIndicator { get; set; }

            public CaseType CaseType { get; set; }

            /// <summary>
            /// The only integer counter on a case; it starts at 0.
            /// </summary>
            public int CallOutChargeCounter { get; set; }

            public string ConditionsCommunicated { get; set; }

            public string AppointmentRequired { get; set; }

            public string BulkFaultIndicator { get; set; }

            public string ContactNumber { get; set; }

            public string CustomerExpectedTimeOfRepair { get; set; }

            public string Priority { get; set; }

            public string PriorityDescription { get; set; }

            public string Urgency { get; set; }

            public string UrgencyDescription { get; set; }

            public string Severity { get; set; }

            public string ContactMediaType { get; set; }

            public string ContactMediaValue { get; set; }

            public string AlternativeContactMediaType { get; set; }

            public string AlternativeContactMediaValue { get; set; }

            public string CrmContactId { get; set; }

            public string SourceSystem { get; set; }
        }
    }
}
